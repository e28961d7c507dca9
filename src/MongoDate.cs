/*
 * Unix time in whole seconds plus a microsecond field, read from and written to JSON as "sec" and
 * "usec". Arithmetic, AddSeconds and the DateTime conversions all work on sec alone, so their
 * results carry usec 0.
 */
using System;

[Serializable]
public class MongoDate : IJSONEncodable, IJSONEntity {
	public MongoDate() { }

	public MongoDate(int sec) {
		this.sec = sec;
	}
	
	public int sec { get; private set; }
	public int usec { get; private set; }

	public void PopulateFromJSON(JSONWrapper json) {
		sec = json.GetInt("sec", sec);
		usec = json.GetInt("usec", usec);
	}

	public string Pretty() {
		return ((DateTime) this).ToString();
	}

	public override string ToString() {
		return string.Format("[MongoDate sec:{0}]", sec);
	}

	public string ConvertToJSON() {
		return "{\"sec\":"+sec+",\"usec\":"+usec+"}";
	}	
	
	public MongoDate AddSeconds(int b) {
		return new MongoDate { sec = sec + b };
	}

	/// <summary>
	/// Counts from 1970 on the machine's local clock, so it differs from NowUTC by the local UTC
	/// offset.
	/// </summary>
	[Obsolete("Double check you need Now rather than NowUTC")]
	public static MongoDate Now {
		get {
			var unixTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			return new MongoDate { sec = (int)((DateTime.Now - unixTime).TotalSeconds) };
		}
	}
	
	public static MongoDate NowUTC {
		get {
			var unixTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			return new MongoDate { sec = (int)((DateTime.UtcNow - unixTime).TotalSeconds) };
		}
	}

	/// <summary>
	/// Returns false if either side is null; &gt;= also returns true when both sides are the same
	/// reference.
	/// </summary>
	public static bool operator >(MongoDate a, MongoDate b) {
		if (a == null || b == null) { return false; }
		return a.sec > b.sec;
	}

	public static bool operator >=(MongoDate a, MongoDate b) {
		if (object.ReferenceEquals(a, b)) { return true; }
		if (a == null || b == null) { return false; }
		return a.sec >= b.sec;
	}

	/// <summary>
	/// Defined as negations, so with exactly one null operand both &lt; and &lt;= return true.
	/// </summary>
	public static bool operator <(MongoDate a, MongoDate b) {
		return !(a >= b);
	}

	public static bool operator <=(MongoDate a, MongoDate b) {
		return !(a > b);
	}

	public static MongoDate operator -(MongoDate a, MongoDate b) {
		return new MongoDate { sec = a.sec - b.sec };
	}

	public static MongoDate operator +(MongoDate a, MongoDate b) {
		return new MongoDate { sec = a.sec + b.sec };
	}

	/// <summary>
	/// Adds sec to a 1970 DateTime of unspecified kind; sec 86400 gives one day after the epoch.
	/// </summary>
	public static implicit operator DateTime(MongoDate mongoDate) {
		var unixTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		unixTime = unixTime.AddSeconds(mongoDate.sec);
		return unixTime;
	}

	public static implicit operator MongoDate(DateTime dateTime) {
		var unixTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		// The cast truncates toward zero, so fractional seconds are dropped.
		return new MongoDate { sec = (int)(dateTime - unixTime).TotalSeconds };
	}
}
