using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The object pool: Destroy2 parks a spawned object, deactivated, instead of destroying it, and
/// Spawn brings back a parked clone of the same prefab, so its OnEnable runs again.
/// </summary>
public static class Spawner2
{
	private static Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();

	private static Dictionary<GameObject, List<GameObject>> parked = new Dictionary<GameObject, List<GameObject>>();

	public static GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
	{
		List<GameObject> list = Parked(prefab);
		// Parked clones go with their scene when another one loads.
		list.RemoveAll(go => go == null);
		if (list.Count == 0)
		{
			GameObject clone = (GameObject)Object.Instantiate(prefab, pos, rot);
			prefabs[clone] = prefab;
			return clone;
		}
		GameObject reused = list[list.Count - 1];
		list.RemoveAt(list.Count - 1);
		reused.transform.position = pos;
		reused.transform.rotation = rot;
		reused.SetActive(true);
		return reused;
	}

	/// <summary>
	/// An object the pool did not spawn is destroyed; one already parked stays parked once.
	/// </summary>
	public static void Destroy2(GameObject go)
	{
		GameObject prefab;
		if (!prefabs.TryGetValue(go, out prefab))
		{
			Object.Destroy(go);
			return;
		}
		go.SetActive(false);
		if (!Parked(prefab).Contains(go))
		{
			Parked(prefab).Add(go);
		}
	}

	private static List<GameObject> Parked(GameObject prefab)
	{
		if (!parked.ContainsKey(prefab))
		{
			parked[prefab] = new List<GameObject>();
		}
		return parked[prefab];
	}
}
