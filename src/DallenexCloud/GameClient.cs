/*
 * Sends ClientRequest objects to the server as AuthWWW posts and turns the responses into login
 * state, synced server time and events. Send fills the form from the request and adds the command,
 * a running cmdId and, once a user ID is stored, the credentials. On reply, OnRequestResult passes
 * usable responses to ProcessResult, and then the request's own OnResult and the caller's callback
 * run. The user ID and key live in PlayerPrefs, so a login survives restarts, while cmdId and
 * requestCount belong to the instance and decide which responses raise events.
 */
using System;
using DallenexCloud;
using DallenexCloud.Requests;
using UnityEngine;

namespace DallenexCloud {
	public class GameClient<T> where T : GameClientUser, new() {
		private const int ErrorCodeOffline = 999;
		private const int ErrorCodeNoConnection = 999;
		private const int ErrorCodeBanned = 998;
		private const int ErrorCodeOutOfDate = 997;
		private const int ErrorCodeNoSuchUser = 996;
		private T _User;

		public event Action OnLogin;
		public event Action OnLogout;
		public event Action<string> OnServerOffline;
		public event Action<string> OnClientOutOfDate;
		public event Action<AuthWWW.Result> OnRequestComplete;

		public GameClient(string serverAddress) {
			this.serverAddress = serverAddress;
			_User = new T();
		}

		/// <summary>
		/// Stored in PlayerPrefs; an empty string means no user, which is what isLoggedIn tests.
		/// </summary>
		public string UserID {
			get {
				return PlayerPrefs.GetString("GameClient_username", string.Empty);
			}
			private set {
				PlayerPrefs.SetString("GameClient_username", value);
			}
		}

		private string UserKey {
			get {
				return PlayerPrefs.GetString("GameClient_userKey", string.Empty);
			}
			set {
				PlayerPrefs.SetString("GameClient_userKey", value);
			}
		}

		public bool isLoggedIn {
			get { return !string.IsNullOrEmpty(UserID); }
		}

		public T User {
			get { return _User; }
		}

		/// <summary>
		/// Set to -1 on an offline or out-of-date error, so the increment at the end of
		/// ProcessResult leaves it at 0 and the next successful response raises the login event
		/// again.
		/// </summary>
		public int requestCount { get; private set; }

		private int cmdId { get; set; }

		public MongoDate serverAdjustedUTC {
			get { return NTPDate.Now; }
		}

		public float SecondsUntil(MongoDate date) {
			return (date - serverAdjustedUTC).sec;
		}

		public string serverAddress{ get; private set; }

		private void RaiseLoginEvent() {
			if (OnLogin != null) {
				OnLogin();
			}
		}

		private void RaiseLogoutEvent() {
			if (OnLogout != null) {
				OnLogout();
			}
		}

		private void RaiseOfflineEvent(string reason) {
			if (OnServerOffline != null) {
				OnServerOffline(reason);
			}
		}

		private void RaiseOutdatedEvent(string message) {
			if (OnClientOutOfDate != null) {
				OnClientOutOfDate(message);
			}
		}

		private void RaiseOnRequestComplete(AuthWWW.Result result) {
			if (OnRequestComplete != null) {
				OnRequestComplete(result);
			}
		}

		public void RegisterPushToken(string token) {
			Send(new PushTokenRequest(token));
		}

		protected virtual void Send(AuthWWW www) {
		}

		public void Send<U>(U request) where U : ClientRequest {
			Send(request, null);
		}
		
		public void Send<U>(U request, Action<U, AuthWWW.Result> onComplete) where U : ClientRequest {
			var www = new AuthWWW(serverAddress+request.GetCommand()+"/", GameSettings.instance.buildSettings.projectKey);
			request.Populate(www.form);
			www.form.Add("cmd", request.GetCommand());
			// Post-increment: the first request sends 0 and leaves the counter at 1.
			www.form.Add("cmdId", cmdId++);

			if (!string.IsNullOrEmpty(UserID)) {
				www.form.Add("userId", UserID);
				// Built from the stored key, the user ID and the command, in that order, then
				// passed through MD5().
				www.form.Add("userKey", (UserKey + UserID + request.GetCommand()).MD5());
			}

			Send(www);

			// Taken before the post so NTPDate.Refresh can set it against the time the server
			// reports.
			var requestStartTime = MongoDate.NowUTC;
			www.Send(result => {
				OnRequestResult(result, requestStartTime);
				request.OnResult(result);
				if (onComplete != null) {
					onComplete(request, result);
				}
			});
		}

		private void OnRequestResult(AuthWWW.Result result, MongoDate requestStartTime) {
			Debug.LogWarning(result);
			if (result.json != null) {
				if (result.error == null || result.error.IsControlledError()) {
					ProcessResult(result, requestStartTime);
				}
			}
		}

		public void Logout() {
			// Sent before the stored ID and key are cleared, so this request still carries them.
			Send(new LogoutRequest());

			UserID = string.Empty;
			UserKey = string.Empty;
			_User = new T();

			RaiseLogoutEvent();
		}

		protected virtual void ProcessResult(AuthWWW.Result result, MongoDate requestStartTime) {
			var json = result.json;
			var oldId = UserID;

			var serverTime = json.Get<MongoDate>("serverTime");
			if (serverTime != null) {
				NTPDate.Refresh(requestStartTime, serverTime);
			}

			UserKey = json.GetString("userKey", UserKey);

			// A response whose cmdId is above the counter skips error and login handling but is
			// still saved and counted; a missing cmdId defaults to the counter and passes.
			if (json.GetInt("cmdId", cmdId) <= cmdId) {
				var error = result.error;
				if (error != null) {
					if (error.code == ErrorCodeOffline || error.code == ErrorCodeOutOfDate) {
						requestCount = -1;
						if (error.code == ErrorCodeOffline) {
							RaiseOfflineEvent(error.description);
						} else if (error.code == ErrorCodeOutOfDate) {
							RaiseOutdatedEvent(error.description);
						}
					} else if (error.code == ErrorCodeNoSuchUser) {
						Logout();
					}
				} else {
					if (!isLoggedIn) {
						UserID = json.GetString("userId", UserID);
					}
					json.Get<T>("user", ref _User);
						
					// A changed ID, or the first processed response, chooses between login and
					// logout; with no ID left the counter restarts at 0.
					if (UserID != oldId || requestCount == 0) {
						if (string.IsNullOrEmpty(UserID)) {
							if (!string.IsNullOrEmpty(oldId)) {
								RaiseLogoutEvent();
							}
							cmdId = 0;
						} else {
							RaiseLoginEvent();
						}
					}
				}

				RaiseOnRequestComplete(result);
			}

			PlayerPrefs.Save();
			requestCount++;
		}
	}
}
