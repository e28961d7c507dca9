/*
 * Holds the server's user record and fills it from JSON.
 */
namespace DallenexCloud {
	public class GameClientUser : IJSONEntity {
		public string _id { get; private set; }

		public string username { get; private set; }

		public string email { get; private set; }
		
		public bool contact { get; private set; }

		public MongoDate dateAdded { get; private set; }

		public MongoDate lastUpdate { get; private set; }

		public string facebookId { get; private set; }

		public int consecutiveDays { get; private set; }
		public bool dailyReward { get; private set; }

		/// <summary>
		/// String and bool fields keep their current value when a key is absent, while both dates
		/// are replaced by whatever Get returns. It is virtual so subclasses can read more keys.
		/// </summary>
		public virtual void PopulateFromJSON(JSONWrapper json) {
			_id = json.GetString("_id", _id);
			username = json.GetString("username", username);
			email = json.GetString("email", email);
			contact = json.GetBool("contact", contact);
			dateAdded = json.Get<MongoDate>("dateAdded");
			lastUpdate = json.Get<MongoDate>("lastUpdate");
			facebookId = json.GetString("facebookId", facebookId);
		}
	}
}
