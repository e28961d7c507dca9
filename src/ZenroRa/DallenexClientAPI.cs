using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenroRa
{
	/// <summary>
	/// The cloud client. Each request posts its params, with the session key, to the server address
	/// plus its name and "/"; an answer with a "session" logs in and makes its "user" the local user.
	/// </summary>
	public class DallenexClientAPI : IUserProvider
	{
		public static readonly DallenexClientAPI instance = new DallenexClientAPI();

		public readonly UserManager userManager;

		private readonly ClientDetails details = new ClientDetails();

		private DallenexClientAPI()
		{
			userManager = new UserManager(this);
		}

		public bool isLoggedIn
		{
			get { return !string.IsNullOrEmpty(details.sessionKey); }
		}

		public User CreateUser()
		{
			return new User();
		}

		/// <summary>
		/// Logs in again with the kept session key; a refusal from the server logs out.
		/// </summary>
		public void OnNewSession()
		{
			if (!isLoggedIn)
				return;

			HandleRequest<LoginRequest, LoginRequestResult>(new LoginRequest(details.lastKnownUsername, details.sessionKey), (request, result, state) => {
				if (state.result == RequestState.Result.ERROR && state.error.IsControlledError())
				{
					details.sessionKey = string.Empty;
				}
			});
		}

		public void HandleRequest<TReq, TRes>(TReq request, Action<TReq, TRes, RequestState> callback) where TReq : RequestBase where TRes : IRequestResult, new()
		{
			AuthWWW www = new AuthWWW(GameSettings.instance.buildSettings.dallenexServerUrl + request.GetName() + "/", GameSettings.instance.buildSettings.projectKey);
			www.form.Add("session", details.sessionKey);
			foreach (KeyValuePair<string, string> param in request.GetParams())
			{
				www.form.Add(param.Key, param.Value);
			}

			www.Send(answer => {
				TRes result = new TRes();
				if (answer.error == null)
				{
					result.ParseJSON(answer.json);

					string session = null;
					if (answer.json.Get("session", ref session))
					{
						details.sessionKey = session;
						answer.json.Get<User>("user", userManager.localUser);
						details.lastKnownUsername = userManager.localUser.username ?? string.Empty;
					}
				}
				callback(request, result, new RequestState(answer.error, Time.time));
			});
		}
	}
}
