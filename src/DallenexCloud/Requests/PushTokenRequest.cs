namespace DallenexCloud.Requests {
	public class PushTokenRequest : ClientRequest {
		/// <summary>
		/// Sends the push token under the "token" form field. No result handling is needed.
		/// </summary>
		private readonly string token = string.Empty;

		public PushTokenRequest(string token) {
			this.token = token;
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("token", token);
		}

		public override void OnResult(AuthWWW.Result result) {
		}

		public override string GetCommand() {
			return "common.user.pushtoken";
		}
	}
}
