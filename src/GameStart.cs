using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's start, in place of what the editor would hold: it registers the scenes and the prefabs
/// that the code loads by name, builds their objects with the fields the editor would set, and makes
/// the set-up calls that a running game needs. Art is blank.
/// </summary>
public static partial class GameStart
{
	private static bool isSetUp;

	private static tk2dFontData font;

	public static void Register()
	{
		Engine.AddLevel("InitLoad", BuildInitLoad);
		Engine.AddLevel("Game", BuildGame);
		Resources.Add("GameManager", delegate
		{
			GameManager manager = Add<GameManager>(new GameObject("GameManager"));
			manager.canyonTypes = new List<CanyonTypeItem>(CanyonTypes());
			manager.initialMode = InitialMode.MAIN_MENU;
			manager.wardrobe.shader = new Shader();
			return manager.gameObject;
		});
		RegisterWindows();
		RegisterRunPrefabs();
	}

	/// <summary>
	/// The first scene: its LoadingScene takes the game on to the game scene. The persistent
	/// scripts are set up here once.
	/// </summary>
	private static void BuildInitLoad()
	{
		new GameObject("LoadingScene").AddComponent<LoadingScene>();
		if (isSetUp)
		{
			return;
		}
		isSetUp = true;
		GameManager.GetInstance();
		StoreManager.instance.Init(IAPManager.GetIAPList());
		new GameObject("DallenexClient").AddComponent<DallenexClient>();
		GlobalSoundManager.GetInstance();
		Rawplot.Init();
	}

	private static GameObject Child(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.layer = LayerMask.NameToLayer("UI");
		if (parent != null)
		{
			go.transform.parent = parent;
		}
		return go;
	}

	private static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	private static Component Add(GameObject go, Type type)
	{
		return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
	}

	private static tk2dTextMesh Label(GameObject go, string text)
	{
		tk2dTextMesh label = Add<tk2dTextMesh>(go);
		if (font == null)
		{
			font = new tk2dFontData() { material = new Material(new Shader()) };
		}
		label.font = font;
		label.text = text;
		return label;
	}

	/// <summary>
	/// A button's caption from its field name: "freeCoinsButton" reads "FREE COINS".
	/// </summary>
	private static string Caption(string name)
	{
		name = name.Replace("Button", string.Empty).Replace('_', ' ');
		string caption = string.Empty;
		for (int i = 0; i < name.Length; i++)
		{
			caption += (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]) ? " " : string.Empty) + char.ToUpper(name[i]);
		}
		return caption;
	}

	/// <summary>
	/// Does the editor's work for a script: each of its empty fields of a part type gets a child
	/// built for that type and named after the field (a label, a button, a sprite, a camera, a
	/// panel whose own fields are filled the same way), or the script above it that it points at.
	/// Prefabs, lists, values and the skipped fields are set by the caller.
	/// </summary>
	private static T Wire<T>(T script, params string[] skip) where T : Component
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = field.GetValue(script);
			if ((value == null || value.Equals(null)) && !field.Name.EndsWith("Prefab") && Array.IndexOf(skip, field.Name) < 0)
			{
				// A script's own "inputElement" makes its object the button.
				object part = field.Name == "inputElement" ? Button(script.gameObject, field.FieldType) : Part(field.FieldType, script.transform, field.Name);
				if (part != null)
				{
					field.SetValue(script, part);
				}
			}
		}
		return script;
	}

	private static object Part(Type type, Transform parent, string name)
	{
		if (type == typeof(AudioClip))
		{
			return new AudioClip();
		}
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
		{
			return null;
		}
		for (Transform t = parent; t != null && type != typeof(GameObject) && type != typeof(Transform); t = t.parent)
		{
			object above = typeof(Component).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(t, null);
			if (above != null && !above.Equals(null))
			{
				return above;
			}
		}
		if (type.IsAbstract || type == typeof(CameraInputHandler) || type == typeof(Character) || typeof(Window2).IsAssignableFrom(type))
		{
			return null;
		}
		GameObject go = Child(parent, name);
		if (type == typeof(GameObject))
		{
			return go;
		}
		if (type == typeof(Transform))
		{
			return go.transform;
		}
		if (type == typeof(tk2dTextMesh))
		{
			return Label(go, string.Empty);
		}
		if (type == typeof(InputElement) || typeof(DefaultButton).IsAssignableFrom(type))
		{
			return Button(go, type);
		}
		if (type == typeof(MultilineText))
		{
			Label(go, string.Empty);
		}
		if (type == typeof(DallenexUITextField))
		{
			Add<BoxCollider>(go).size = new Vector3(10, 2, 1);
			DallenexUITextField field = Add<DallenexUITextField>(go);
			field.input = Add<InputElement>(go);
			field.textMesh = Label(Child(go.transform, "Text"), string.Empty);
			return Wire(field);
		}
		Component part = Add(go, type);
		if (part is MonoBehaviour && part.GetType().Assembly == typeof(GameStart).Assembly)
		{
			Wire(part);
		}
		return part;
	}

	/// <summary>
	/// A button: a collider to press, its input element, a background sprite, a caption and the
	/// DefaultButton that presses it down.
	/// </summary>
	private static Component Button(GameObject go, Type type)
	{
		Add<BoxCollider>(go).size = new Vector3(4, 2, 1);
		InputElement input = Add<InputElement>(go);
		GeekSprite background = Add<GeekSprite>(go);
		tk2dTextMesh caption = Label(Child(go.transform, "Caption"), Caption(go.name));
		DefaultButton button = (DefaultButton)Add(go, type == typeof(InputElement) ? typeof(DefaultButton) : type);
		button.inputElement = input;
		button.mainText = caption;
		button.background = background;
		button.bg = Child(go.transform, "bg");
		return type == typeof(InputElement) ? (Component)input : button;
	}

	/// <summary>
	/// A window prefab: the window script with its parts, then what setUp adds.
	/// </summary>
	private static void Window<T>(string name, Action<T> setUp) where T : Window2
	{
		Resources.Add(name, delegate
		{
			T window = Wire(Add<T>(new GameObject(name)));
			if (setUp != null)
			{
				setUp(window);
			}
			return window.gameObject;
		});
	}
}
