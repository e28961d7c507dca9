/*
 * Requests fill the form, name their command and receive the response.
 */
namespace DallenexCloud {
    public abstract class ClientRequest {
        public abstract void Populate( AuthWWWForm form);
        public abstract void OnResult (AuthWWW.Result result);
        public abstract string GetCommand();
    }
}
