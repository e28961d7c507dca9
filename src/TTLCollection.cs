using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keyed entries that expire their TTL after being set, on the real clock.
/// </summary>
public class TTLCollection<T>
{
	private readonly Dictionary<string, TTLData<T>> entries = new Dictionary<string, TTLData<T>>();

	public TTLCollection(bool realtime)
	{
	}

	private double now
	{
		get { return Time.realtimeSinceStartup; }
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
