/*
 * Holds the local user created by the provider, plus a list of known users looked up by id.
 */
using System.Collections.Generic;

namespace ZenroRa
{
	[System.Serializable()]
	public class UserManager
	{	
		public readonly User localUser;
		public readonly List<User> knownUsers = new List<User>();

		private readonly IUserProvider provider;

		public UserManager(IUserProvider provider)
		{
			this.provider = provider;
			
			localUser = this.provider.CreateUser();
		}
		
		public void ClearUser()
		{
			// Only the id and Facebook ID are reset; the email and username stay.
			localUser.id = -1;
			localUser.facebookID = null;
		}
		
		public User GetUser(int id)
		{
			return knownUsers.Find(item => item.id == id);
		}
		
		public void AddUser(User user)
		{
			// An earlier entry with the same id is removed before the new one is added.
			User oldUser = GetUser(user.id);
			
			if(oldUser != null)
			{
				knownUsers.Remove(oldUser);
			}
			
			knownUsers.Add(user);
		}
	}
}
