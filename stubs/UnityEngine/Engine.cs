// The engine stand-in's core, host side (not Unity API): the scene, the frame loop, script messages
// found by name, coroutines, Invoke, Destroy at the end of the frame and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		enum BuildMode { Normal, Loading, Asset }

		class PendingInvoke
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float time;
		}

		class PendingDestroy
		{
			internal Object target;
			internal float time;
		}

		/// <summary>
		/// The length of one frame in seconds, before Time.timeScale.
		/// </summary>
		internal static float frameStep = 1f / 30f;
		internal static int frameCount;
		/// <summary>
		/// Where Debug.Log lines go; standard output unless the host sets another.
		/// </summary>
		public static Action<string> logHandler = Console.WriteLine;
		/// <summary>
		/// Exceptions thrown by scripts: logged and kept here, and the frame goes on as in Unity.
		/// </summary>
		public static readonly List<Exception> errors = new List<Exception>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> loading = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static BuildMode mode = BuildMode.Normal;
		static string pendingLevel;

		// ---- host side

		/// <summary>
		/// Registers the code that builds a scene, as the scene file would in Unity.
		/// </summary>
		public static void AddLevel(string name, Action build)
		{
			levels[name] = build;
		}

		/// <summary>
		/// Starts the game on its first scene.
		/// </summary>
		public static void Start(string firstLevel)
		{
			pendingLevel = firstLevel;
			LoadPendingLevel();
		}

		public static void Frame()
		{
			frameCount++;
			// Every frame lasts frameStep of unscaled time however long it really took, unlike
			// Unity, where deltaTime is the measured length of the previous frame.
			Time.Advance(frameStep);
			RunStarts();
			Broadcast("Update");
			// Physics steps once a frame, by the whole scaled frame time and after Update, unlike
			// Unity, which steps it before Update in fixed steps (none or several a frame) with
			// FixedUpdate before each.
			PhysicsWorld.Step(Time.deltaTime);
			RunInvokes();
			RunCoroutines();
			Broadcast("LateUpdate");
			// OnGUI runs once a frame here with no GUI event behind it, unlike Unity, which calls
			// it several times a frame, once for each GUI event such as layout, repaint and input.
			Broadcast("OnGUI");
			RunDestroys();
			LoadPendingLevel();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Frame();
			}
		}

		/// <summary>
		/// The app loses (true) or regains (false) focus.
		/// </summary>
		public static void SetPaused(bool paused)
		{
			SendToAll("OnApplicationPause", paused);
		}

		public static void Quit()
		{
			SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// What a native plug-in's UnitySendMessage does.
		/// </summary>
		public static void SendMessageTo(string gameObjectName, string method, string arg)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (go.name == gameObjectName && go.activeInHierarchy)
				{
					go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
					return;
				}
			}
			Debug.LogWarning("UnitySendMessage: no object named " + gameObjectName);
		}

		/// <summary>
		/// The live objects of the scene, including inactive ones.
		/// </summary>
		public static List<GameObject> SceneObjects()
		{
			return new List<GameObject>(objects);
		}

		// ---- objects

		internal static void Register(GameObject go)
		{
			if (mode == BuildMode.Asset)
			{
				go.isAsset = true;
				return;
			}
			objects.Add(go);
			if (mode == BuildMode.Loading)
			{
				go.holdMessages = true;
				loading.Add(go);
			}
		}

		internal static bool IsLoading
		{
			get { return mode == BuildMode.Loading; }
		}

		internal static Object BuildAsset(Func<Object> build)
		{
			BuildMode previous = mode;
			mode = BuildMode.Asset;
			try
			{
				return build();
			}
			finally
			{
				mode = previous;
			}
		}

		internal static Component AddComponent(GameObject go, Type type, bool runMessages)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				Type needed = required.type;
				if (!needed.IsAbstract && FindComponent(go, needed) == null)
				{
					AddComponent(go, needed, runMessages);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (runMessages && b != null && CanMessage(go))
			{
				UpdateBehaviour(b, go.activeInHierarchy);
			}
			return c;
		}

		static Component FindComponent(GameObject go, Type type)
		{
			foreach (Component c in go.components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		static bool CanMessage(GameObject go)
		{
			return !go.isAsset && !go.holdMessages && !go.destroyed;
		}

		internal static void RefreshActive(GameObject go)
		{
			if (!CanMessage(go))
			{
				return;
			}
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.destroyed)
				{
					UpdateBehaviour(b, active);
					if (!active)
					{
						StopCoroutines(b, null);
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				RefreshActive(child.go);
			}
		}

		internal static void RefreshEnabled(Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b != null && b.go != null && CanMessage(b.go))
			{
				UpdateBehaviour(b, b.go.activeInHierarchy);
			}
		}

		static void UpdateBehaviour(MonoBehaviour b, bool active)
		{
			if (active && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
			bool enable = active && b.enabledFlag && b.awoken && !b.destroyed && b.go.activeInHierarchy;
			if (enable && !b.enableNotified)
			{
				b.enableNotified = true;
				Call(b, "OnEnable", null);
			}
			else if (!enable && b.enableNotified)
			{
				b.enableNotified = false;
				Call(b, "OnDisable", null);
			}
		}

		/// <summary>
		/// Objects built while a scene loads get Awake and OnEnable only once the whole scene stands,
		/// with every field set, as when Unity loads a scene file.
		/// </summary>
		internal static void ReleaseHeld(List<GameObject> held)
		{
			foreach (GameObject go in held)
			{
				go.holdMessages = false;
			}
			foreach (GameObject go in held)
			{
				RefreshActive(go);
			}
		}

		static void LoadPendingLevel()
		{
			if (pendingLevel == null)
			{
				return;
			}
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed)
				{
					DestroyNow(go);
				}
			}
			Action build;
			if (!levels.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' is not registered");
				return;
			}
			Debug.Log("Loading level " + name);
			mode = BuildMode.Loading;
			try
			{
				build();
			}
			finally
			{
				mode = BuildMode.Normal;
			}
			List<GameObject> held = new List<GameObject>(loading);
			loading.Clear();
			ReleaseHeld(held);
		}

		internal static void RequestLoad(string name)
		{
			pendingLevel = name;
		}

		// ---- destroy

		internal static void QueueDestroy(Object target, float time)
		{
			destroys.Add(new PendingDestroy() { target = target, time = time });
		}

		static void RunDestroys()
		{
			foreach (PendingDestroy d in destroys.ToArray())
			{
				if (d.time <= Time.time)
				{
					destroys.Remove(d);
					DestroyNow(d.target);
				}
			}
		}

		internal static void DestroyNow(Object target)
		{
			if (target.destroyed)
			{
				return;
			}
			GameObject go = target as GameObject;
			if (go != null)
			{
				if (go.transform.parentTransform != null)
				{
					go.transform.parentTransform.children.Remove(go.transform);
				}
				DestroyTree(go);
				return;
			}
			Component c = target as Component;
			if (c != null && !(c is Transform))
			{
				DestroyComponent(c);
				c.destroyed = true;
				c.go.components.Remove(c);
				return;
			}
			target.destroyed = true;
		}

		/// <summary>
		/// Every script of the tree gets OnDisable, then OnDestroy, while the others are still there
		/// to reach; then the whole tree is gone.
		/// </summary>
		static void DestroyTree(GameObject root)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(root, tree);
			foreach (GameObject go in tree)
			{
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.enableNotified)
					{
						b.enableNotified = false;
						Call(b, "OnDisable", null);
					}
				}
			}
			foreach (GameObject go in tree)
			{
				foreach (Component c in go.components.ToArray())
				{
					DestroyComponent(c);
				}
			}
			foreach (GameObject go in tree)
			{
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
				go.destroyed = true;
				objects.Remove(go);
			}
		}

		static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children)
			{
				CollectTree(child.go, tree);
			}
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !b.destroyed)
			{
				if (b.enableNotified)
				{
					b.enableNotified = false;
					Call(b, "OnDisable", null);
				}
				if (b.awoken)
				{
					Call(b, "OnDestroy", null);
				}
				StopCoroutines(b, null);
				invokes.RemoveAll(i => i.owner == b);
			}
		}

		// ---- messages

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.activeInHierarchy && CanMessage(go))
				{
					foreach (Component c in go.components)
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.enableNotified)
						{
							list.Add(b);
						}
					}
				}
			}
			return list;
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in LiveBehaviours())
				{
					if (!b.started && b.enableNotified && !b.destroyed)
					{
						any = true;
						b.started = true;
						object result;
						TryCall(b, "Start", null, out result);
						IEnumerator routine = result as IEnumerator;
						if (routine != null)
						{
							StartCoroutine(b, routine, null);
						}
					}
				}
				if (!any)
				{
					return;
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in LiveBehaviours())
			{
				if (b.started && b.enableNotified && !b.destroyed)
				{
					Call(b, message, null);
				}
			}
		}

		static void SendToAll(string message, object arg)
		{
			foreach (MonoBehaviour b in LiveBehaviours())
			{
				if (!b.destroyed)
				{
					Call(b, message, arg);
				}
			}
		}

		internal static bool Call(MonoBehaviour b, string name, object arg)
		{
			object result;
			return TryCall(b, name, arg, out result);
		}

		internal static object Invoke(MonoBehaviour b, string name, object arg)
		{
			object result;
			TryCall(b, name, arg, out result);
			return result;
		}

		/// <summary>
		/// Finds a script method by name whatever its access, the most derived first, and calls it
		/// with the argument when it takes one.
		/// </summary>
		static bool TryCall(MonoBehaviour b, string name, object arg, out object result)
		{
			result = null;
			MethodInfo method = null;
			foreach (MethodInfo m in FindMethods(b.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
				{
					method = m;
					break;
				}
				if (ps.Length == 0 && method == null)
				{
					method = m;
				}
			}
			if (method == null)
			{
				return false;
			}
			try
			{
				result = method.Invoke(b, method.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			return true;
		}

		static MethodInfo[] FindMethods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethod && m.GetParameters().Length <= 1 && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
					{
						list.Add(m);
					}
				}
			}
			found = list.ToArray();
			methods[key] = found;
			return found;
		}

		public static void LogException(Exception e)
		{
			errors.Add(e);
			logHandler("Exception: " + e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e);
		}

		// ---- coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.go.activeInHierarchy || owner.go.isAsset)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.go.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine() { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (true)
			{
				bool more = false;
				try
				{
					more = c.routine.MoveNext();
				}
				catch (Exception e)
				{
					LogException(e);
				}
				if (!more || c.done)
				{
					c.done = true;
					coroutines.Remove(c);
					return;
				}
				object yielded = c.routine.Current;
				Coroutine inner = yielded as Coroutine;
				if (inner != null && inner.done)
				{
					continue;
				}
				c.waitingOn = yielded;
				c.frame = frameCount;
				WaitForSeconds wait = yielded as WaitForSeconds;
				if (wait != null)
				{
					c.resumeTime = Time.time + wait.seconds;
				}
				return;
			}
		}

		static bool IsReady(Coroutine c)
		{
			if (c.frame >= frameCount)
			{
				return false;
			}
			object waitingOn = c.waitingOn;
			if (waitingOn is WaitForSeconds)
			{
				return Time.time >= c.resumeTime;
			}
			if (waitingOn is Coroutine)
			{
				return ((Coroutine)waitingOn).done;
			}
			if (waitingOn is WWW)
			{
				return ((WWW)waitingOn).isDone;
			}
			// Anything else yielded, null and AsyncOperation included, resumes the next frame,
			// unlike Unity, which holds a coroutine that yields an AsyncOperation until the
			// operation is done.
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && IsReady(c))
				{
					Step(c);
				}
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner == (object)owner && (methodName == null || c.methodName == methodName))
				{
					c.done = true;
					coroutines.Remove(c);
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new PendingInvoke() { owner = owner, method = method, time = Time.time + delay });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke i in invokes.ToArray())
			{
				if (i.time <= Time.time && invokes.Remove(i) && !i.owner.destroyed && i.owner.go.activeInHierarchy)
				{
					Call(i.owner, i.method, null);
				}
			}
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			// realtimeSinceStartup is the sum of unscaled frame steps, unlike Unity, which reads
			// the real clock.
			realtimeSinceStartup += step;
		}
	}
}
