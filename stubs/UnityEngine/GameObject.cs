// Stand-in for UnityEngine.GameObject: components, activation (with Awake, OnEnable, OnDisable), tags, layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool isAsset;
		internal bool holdMessages;
		internal bool keepOnLoad;
		string objectTag = "Untagged";
		Transform ownTransform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.go = this;
			components.Add(ownTransform);
			Engine.Register(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return objectTag; }
			// Any string is stored here, even one not defined as a tag, whereas Unity throws a
			// UnityException when a script sets an undefined tag.
			set { objectTag = value; }
		}

		public int layer { get; set; }

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = ownTransform.parent;
				return activeSelfFlag && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag != value)
			{
				activeSelfFlag = value;
				Engine.RefreshActive(this);
			}
		}

		public bool CompareTag(string tag)
		{
			return objectTag == tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Engine.AddComponent(this, typeof(T), true);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
				{
					return (T)c;
				}
			}
			return null;
		}

		/// <summary>
		/// This is internal here, while Unity's GetComponents&lt;T&gt; is public to scripts.
		/// </summary>
		internal T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c).ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy)
			{
				return null;
			}
			T own = GetComponent<T>();
			if (own != null)
			{
				return own;
			}
			foreach (Transform child in ownTransform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		internal void CollectInChildren<T>(List<T> list) where T : Component
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
				{
					list.Add((T)c);
				}
			}
			foreach (Transform child in ownTransform.children)
			{
				child.gameObject.CollectInChildren(list);
			}
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.destroyed && Engine.Call(b, methodName, value))
				{
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
