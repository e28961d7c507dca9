using System.Collections.Generic;

/// <summary>
/// The game's Facebook login. This build has no Facebook: never logged in, no friends.
/// </summary>
public static class FacebookWrapper
{
	public class Friend
	{
		public string id;
		public string name;
	}

	public static string facebookID;
	public static string facebookName;
	public static List<Friend> friends = new List<Friend>();

	public static bool IsLoggedIn()
	{
		return false;
	}
}
