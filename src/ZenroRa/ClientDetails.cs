using UnityEngine;

namespace ZenroRa
{
	/// <summary>
	/// ClientDetails exposes identifiers stored in PlayerPrefs.
	/// </summary>
	[System.Serializable()]
	public class ClientDetails
	{
		public string _lastKnownUsername;
		public string _sessionKey;
		public string _guid;

		public ClientDetails()
		{
			PlayerPrefs.Save();
		}
		
		//Properties and auto-shit to keep external manual data changing (to PlayerPrefs) up to date when using this
		//class normally in /our/ code.
		public string lastKnownUsername
		{
			get
			{
				// The getter reads PlayerPrefs, not the field, so values written to PlayerPrefs
				// elsewhere are still seen.
				return PlayerPrefs.GetString("DallenexUsername", string.Empty);
			}
			set
			{
				_lastKnownUsername = value;
				PlayerPrefs.SetString("DallenexUsername", value);
			}
		}
		
		public string sessionKey
		{
			get
			{
				return PlayerPrefs.GetString("DallenexSession", string.Empty);
			}
			set
			{
				_sessionKey = value;
				PlayerPrefs.SetString("DallenexSession", value);
			}
		}
		
		public string guid
		{
			get
			{
				// Creates and stores a client id on first read.
				return SessionHandler.clientId;
			}
		}
	}
}
