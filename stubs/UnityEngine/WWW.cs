// Stand-in for WWW and WWWForm: no socket is opened; each request is answered in process by the
// stand-in of the server its host names (a class in stubs/Servers), and an unknown host answers an error.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value)
		{
			fields[fieldName] = value;
		}

		public void AddField(string fieldName, int i)
		{
			fields[fieldName] = i.ToString();
		}
	}

	public sealed class WWW
	{
		public string text { get; private set; }
		public string error { get; private set; }
		internal bool isDone { get { return true; } }

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			WebRequest request = new WebRequest()
			{
				url = url,
				method = form == null ? "GET" : "POST",
				fields = form == null ? new Dictionary<string, string>() : new Dictionary<string, string>(form.fields)
			};
			WebReply reply = WebServers.Answer(request);
			text = reply.text ?? string.Empty;
			error = reply.error;
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}
	}

	/// <summary>
	/// Host side: marks a static class of the stubs as the stand-in of the server at that host; it
	/// answers with a static method WebReply Answer(WebRequest).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class WebServerStandIn : Attribute
	{
		public readonly string host;

		public WebServerStandIn(string host)
		{
			this.host = host;
		}
	}

	public sealed class WebRequest
	{
		public string url;
		public string method;
		public Dictionary<string, string> fields;

		public Uri uri { get { return new Uri(url); } }
	}

	public sealed class WebReply
	{
		public string text;
		public string error;
	}

	static class WebServers
	{
		static Dictionary<string, MethodInfo> servers;

		internal static WebReply Answer(WebRequest request)
		{
			if (servers == null)
			{
				servers = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
				foreach (Type type in typeof(WebServers).Assembly.GetTypes())
				{
					WebServerStandIn server = type.GetCustomAttribute<WebServerStandIn>();
					if (server != null)
					{
						servers[server.host] = type.GetMethod("Answer", BindingFlags.Public | BindingFlags.Static);
					}
				}
			}
			Uri uri;
			MethodInfo answer;
			if (!Uri.TryCreate(request.url, UriKind.Absolute, out uri) || !servers.TryGetValue(uri.Host, out answer))
			{
				return new WebReply() { error = "Couldn't resolve host name" };
			}
			try
			{
				return (WebReply)answer.Invoke(null, new object[] { request });
			}
			catch (TargetInvocationException e)
			{
				return new WebReply() { error = "500 Internal Server Error: " + e.InnerException.Message };
			}
		}
	}
}
