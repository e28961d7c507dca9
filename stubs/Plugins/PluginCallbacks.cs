// Stands in for the native side of the plug-ins' callbacks: what they send back arrives a frame later, as UnitySendMessage's does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PluginCallbacks : MonoBehaviour
{
	static PluginCallbacks runner;
	static readonly List<Action> queue = new List<Action>();

	public static void Later(Action callback)
	{
		if (runner == null)
		{
			runner = new GameObject("PluginCallbacks").AddComponent<PluginCallbacks>();
			DontDestroyOnLoad(runner.gameObject);
		}
		queue.Add(callback);
	}

	void Update()
	{
		Action[] due = queue.ToArray();
		queue.Clear();
		foreach (Action callback in due)
			callback();
	}
}
