using System;
using System.Collections;
using UnityEngine;
using ZenroRa;

/// <summary>
/// A form post signed with the project key. The answer comes back as JSON, with an error when the
/// post failed, the text was not JSON, or the JSON holds an "error" object.
/// </summary>
public class AuthWWW
{
	public class Result
	{
		public JSONWrapper json;
		public APIError error;
	}

	public readonly AuthWWWForm form = new AuthWWWForm();

	private readonly string url;
	private readonly string projectKey;

	public AuthWWW(string url, string projectKey)
	{
		this.url = url;
		this.projectKey = projectKey;
	}

	public void Send(Action<Result> callback)
	{
		JobManager.instance.StartCoroutine(DoSend(callback));
	}

	private IEnumerator DoSend(Action<Result> callback)
	{
		WWW www = new WWW(url, form.Sign(projectKey));
		yield return www;

		Result result = new Result();
		if (!string.IsNullOrEmpty(www.error))
		{
			result.error = new APIError(-1, www.error);
		}
		else
		{
			result.json = new JSONWrapper(www.text);
			if (!result.json.IsValid())
			{
				result.json = null;
				result.error = new APIError(-1, "Bad JSON: " + www.text);
			}
			else
			{
				result.error = result.json.Get<APIError>("error");
			}
		}
		callback(result);
	}
}
