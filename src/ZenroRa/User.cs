/*
 * Player record filled from server JSON. Each populate registers the user with the user manager,
 * and the name helpers fall back from the username to the Facebook name.
 */
using UnityEngine;

namespace ZenroRa
{
	[System.Serializable()]
	public class User : IJSONEncodable, IJSONEntity
	{	
		private string _username;
		
		public int id = -1;
		public string email;
		public string facebookID;

		public Progress progress = new Progress();

		public string username
		{
			get
			{
				return _username;
			}
		}

		public virtual void PopulateFromJSON(JSONWrapper json)
		{
			// A key missing from the JSON resets the field to null, or id to -1, instead of
			// keeping its old value.
			_username = json.Get("username", ref _username) ? _username : null;
			id = json.Get("id", ref id) ? id : -1;
			email = json.Get("email", ref email) ? email : null;
			json.Get("facebookID", ref facebookID);
			json.Get<Progress>("progress", ref progress);
			
			// Registering replaces any known user with the same id.
			DallenexClientAPI.instance.userManager.AddUser(this);
		}
		
		public bool isGuest()
		{
			// A guest has no Facebook ID and no email; a Facebook-only user has no email.
			return (facebookID == null && email == null);
		}
		
		public bool isGuestOrFacebook()
		{
			return email == null;
		}
		
		public override string ToString()
		{
			return string.Format("[User id:{0} username:{1} email:{2} facebookID:{3} ]", id, username, email, facebookID);
		}
		
		public virtual string ConvertToJSON()
		{
			return "{}";
		}

		public string GetFacebookName()
		{
			if(facebookID == null)
			{
				return null;
			}
			
			if(facebookID == FacebookWrapper.facebookID)
			{
				return string.IsNullOrEmpty(FacebookWrapper.facebookName) ? null : FacebookWrapper.facebookName;
			}
			else
			{
				FacebookWrapper.Friend friend = FacebookWrapper.friends.Find(obj => obj.id == facebookID);
				return friend == null ? null : string.IsNullOrEmpty(friend.name) ? null : friend.name;
			}
		}
		
		public string GetPresentableName()
		{
			// Tries the username first, then the Facebook name, then "Unknown".
			return username == null ? GetFacebookName() == null ? "Unknown" : GetFacebookName() : username;
		}
	}
}
