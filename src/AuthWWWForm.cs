using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The fields of an AuthWWW post. They are kept in key order, so the signature is the same
/// whatever the order they were added in.
/// </summary>
public class AuthWWWForm
{
	private readonly SortedDictionary<string, string> fields = new SortedDictionary<string, string>(System.StringComparer.Ordinal);

	public void Add(string key, string value)
	{
		fields[key] = value;
	}

	public void Add(string key, int value)
	{
		Add(key, value.ToString());
	}

	/// <summary>
	/// The WWWForm to post: the fields and "sig", the MD5 of "key=value&amp;…" followed by the key.
	/// </summary>
	public WWWForm Sign(string projectKey)
	{
		WWWForm form = new WWWForm();
		StringBuilder text = new StringBuilder();
		foreach (KeyValuePair<string, string> field in fields)
		{
			form.AddField(field.Key, field.Value);
			text.Append(field.Key).Append('=').Append(field.Value).Append('&');
		}
		form.AddField("sig", text.Append(projectKey).ToString().MD5());
		return form;
	}
}
