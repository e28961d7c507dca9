namespace DallenexCloud.Requests {
	public class LogoutRequest : ClientRequest {
		/// <summary>
		/// Sends no fields. Signing comes from GameClient while a user ID is still set.
		/// </summary>
		public override void Populate(AuthWWWForm form) {
		}

		public override void OnResult(AuthWWW.Result result) {
		}

		public override string GetCommand() {
			return "common.user.logout";
		}
	}
}
