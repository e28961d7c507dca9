// Stands in for the game's settings server (settings.example): it serves the settings file the game ships.
using System;
using System.IO;
using UnityEngine;

namespace Servers
{
	[WebServerStandIn("settings.example")]
	public static class SettingsServer
	{
		public static WebReply Answer(WebRequest request)
		{
			if (request.uri.AbsolutePath != "/settings.json")
				return new WebReply { error = "404 Not Found" };
			return new WebReply { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "settings.json")) };
		}
	}
}
