using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A layer of windows: the main one, or a named one such as "Alerts", each made on first use at
/// its depth. Windows are made from the prefab of their name; the top one is the current window.
/// </summary>
public class WindowManager2 : MonoBehaviour
{
	/// <summary>
	/// The manager making a window, so that the window's Awake can register with it.
	/// </summary>
	public static WindowManager2 currentManager;

	private static Dictionary<string, WindowManager2> managers = new Dictionary<string, WindowManager2>();

	/// <summary>
	/// Set before a window change to free unused assets once the closing window is gone.
	/// </summary>
	[HideInInspector]
	public bool isUnloading;

	public List<WindowAction> history = new List<WindowAction>();

	private List<Window2> windows = new List<Window2>();

	public static WindowManager2 GetInstance()
	{
		return GetInstance("Main");
	}

	public static WindowManager2 GetInstance(string name)
	{
		return GetInstance(name, 0f);
	}

	/// <summary>
	/// The depth, the layer's z, applies when the layer is made.
	/// </summary>
	public static WindowManager2 GetInstance(string name, float depth)
	{
		WindowManager2 manager;
		if (!managers.TryGetValue(name, out manager) || manager == null)
		{
			manager = new GameObject(name).AddComponent<WindowManager2>();
			manager.transform.position = new Vector3(0f, 0f, depth);
			managers[name] = manager;
		}
		return manager;
	}

	public Window2 currentWindow
	{
		get
		{
			return windows.Count > 0 ? windows[windows.Count - 1] : null;
		}
	}

	/// <summary>
	/// Replaces the current window.
	/// </summary>
	public void OpenWindow(string name)
	{
		OpenWindow(name, null);
	}

	public void OpenWindow(string name, Window2Params parameters)
	{
		if (currentWindow != null)
		{
			CloseWindow(currentWindow);
		}
		Open(name, parameters, WindowActionType.OPEN);
	}

	/// <summary>
	/// Opens a window over the current one.
	/// </summary>
	public void OpenWindowOverlay(string name)
	{
		OpenWindowOverlay(name, null);
	}

	public void OpenWindowOverlay(string name, Window2Params parameters)
	{
		Open(name, parameters, WindowActionType.OVERLAY);
	}

	public void CloseWindow()
	{
		CloseWindow(currentWindow);
	}

	public void CloseWindow(Window2 window)
	{
		windows.Remove(window);
		history.Add(new WindowAction() { type = WindowActionType.CLOSE, window = window });
		StartCoroutine(Close(window));
	}

	public void SetWindow(Window2 window)
	{
		windows.Add(window);
	}

	private void Open(string name, Window2Params parameters, WindowActionType type)
	{
		currentManager = this;
		Instantiate(Resources.Load(name), transform.position, Quaternion.identity);
		currentManager = null;
		Window2 window = currentWindow;
		window.transform.parent = transform;
		history.Add(new WindowAction() { type = type, window = window, parameters = parameters });
		StartCoroutine(window.Open(parameters));
	}

	private IEnumerator Close(Window2 window)
	{
		yield return StartCoroutine(window.Close());
		if (isUnloading)
		{
			isUnloading = false;
			Resources.UnloadUnusedAssets();
		}
	}
}
