using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keyed entries that expire their TTL after being set, timed on the real clock (unaffected by
/// timeScale) when realtime is true, else on game time.
/// </summary>
public class TTLCollection<T>
{
	private readonly bool realtime;
	private readonly Dictionary<string, TTLData<T>> entries = new Dictionary<string, TTLData<T>>();

	public TTLCollection(bool realtime)
	{
		this.realtime = realtime;
	}

	private double now
	{
		get { return realtime ? Time.realtimeSinceStartup : Time.time; }
	}

	/// <summary>
	/// Null when missing or expired.
	/// </summary>
	public TTLData<T> Get(string key)
	{
		TTLData<T> entry;
		if (!entries.TryGetValue(key, out entry) || entry.expires <= now)
		{
			return null;
		}
		return entry;
	}

	public void Set(string key, TTLData<T> entry)
	{
		entry.expires = now + entry.ttl;
		entries[key] = entry;
	}
}
