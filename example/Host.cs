using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// What the host does on screen: taps an input element through the game's input path and lists
/// what is shown. The tests use it too.
/// </summary>
public static class Host
{
	static List<T> Active<T>() where T : Component
	{
		List<T> list = new List<T>();
		foreach (GameObject go in Engine.SceneObjects())
		{
			T c = go.GetComponent<T>();
			if (c != null && go.activeInHierarchy)
			{
				list.Add(c);
			}
		}
		return list;
	}

	/// <summary>
	/// By the element's name or a label on it, or a list element's button by its title; the topmost
	/// window's first.
	/// </summary>
	public static InputElement FindInput(string name)
	{
		MenuElement item = Active<MenuElement>().Find(m => m.titleLabel.text == name);
		return Active<InputElement>().FindLast(e => e.name == name || item != null && e == item.inputButton || System.Array.Exists(e.GetComponentsInChildren<tk2dTextMesh>(), t => t.text == name));
	}

	/// <summary>
	/// Presses and releases the named active input element through the scene's CameraInputHandler.
	/// </summary>
	public static bool Tap(string name)
	{
		InputElement element = FindInput(name);
		List<CameraInputHandler> handlers = Active<CameraInputHandler>();
		if (element == null || handlers.Count == 0)
		{
			return false;
		}
		try
		{
			handlers[0].Press(element);
			handlers[0].Release(element);
		}
		catch (System.Exception e)
		{
			// As in Unity, a script's exception is logged and the game goes on.
			Engine.LogException(e);
		}
		return true;
	}

	public static List<string> OpenWindows()
	{
		List<string> list = new List<string>();
		foreach (WindowManager2 manager in Active<WindowManager2>())
		{
			foreach (Window2 window in manager.GetComponentsInChildren<Window2>())
			{
				if (window.state != WindowState.CLOSED && window.state != WindowState.CLOSING)
				{
					list.Add(manager.name + ": " + window.name.Replace("(Clone)", string.Empty));
				}
			}
		}
		return list;
	}

	public static List<string> Labels()
	{
		return Active<tk2dTextMesh>().ConvertAll(t => t.text).FindAll(t => !string.IsNullOrEmpty(t));
	}

	public static string Show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("windows: " + string.Join(", ", OpenWindows()));
		s.AppendLine("labels: " + string.Join(" | ", Labels()));
		s.AppendLine("inputs: " + string.Join(", ", Active<InputElement>().ConvertAll(e => e.name)));
		return s.ToString();
	}
}
