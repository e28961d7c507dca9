// Stand-in for Unity's runtime services: Application, Resources, PlayerPrefs (kept in a file),
// Debug (standard output), Screen, SystemInfo, QualitySettings, LayerMask and the attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// The platform is always Android in this stub, where Unity reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		/// <summary>
		/// The level is built from its registered code at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(name);
		}

		public static void OpenURL(string url)
		{
			// This stub only logs the address, where Unity opens it.
			Debug.Log("Application.OpenURL: " + url);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		WindowsEditor,
		IPhonePlayer,
		Android
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum SystemLanguage
	{
		English
	}

	public static class Resources
	{
		static readonly Dictionary<string, Func<Object>> builders = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>
		/// Host side: registers what Load returns under a name; a prefab is built on its first load
		/// and gets no messages until it is instantiated.
		/// </summary>
		public static void Add(string name, Func<Object> build)
		{
			builders[name] = build;
			loaded.Remove(name);
		}

		public static Object Load(string path)
		{
			Object asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				Func<Object> build;
				if (!builders.TryGetValue(path, out build))
				{
					return null;
				}
				asset = Engine.BuildAsset(build);
				loaded[path] = asset;
			}
			return asset;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is unloaded in this stub, while Unity frees assets that are no longer
			// referenced.
			return new AsyncOperation();
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// The environment variable that names the file the prefs are kept in.
		/// </summary>
		internal const string FileVariable = "GAME_PREFS_FILE";

		static Dictionary<string, JsonElement> values;
		static string path;

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
				{
					path = Environment.GetEnvironmentVariable(FileVariable);
					if (string.IsNullOrEmpty(path))
					{
						path = "PlayerPrefs.json";
					}
					values = File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
						: new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			JsonElement e;
			return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			JsonElement e;
			return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}

		/// <summary>
		/// Each change is written to the file at once in this stub, while Unity keeps changes in
		/// memory until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}

		public static void SetString(string key, string value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			Dictionary<string, JsonElement> all = Values;
			File.WriteAllText(path, JsonSerializer.Serialize(all));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.logHandler(message == null ? "Null" : message.ToString());
		}

		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogWarning(object message)
		{
			Log(message);
		}

		internal static void LogError(object message)
		{
			Log("Error: " + message);
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return "Stand-in phone"; } }
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class QualitySettings
	{
		static int level = 2;

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void SetQualityLevel(int index)
		{
			level = index;
		}
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			// Only UI and Default are known here, while Unity also resolves the layers named in
			// the project; both give -1 for an unknown name.
			return layerName == "UI" ? 5 : (layerName == "Default" ? 0 : -1);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string name)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
