// Instantiate's work in the engine stand-in: clones a GameObject tree with its components and their
// serialized field values (Unity's rules), pointing references inside the tree at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		static readonly object Skip = new object();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<GameObject> created = new List<GameObject>();
			List<Component> sources = new List<Component>();
			GameObject root = CloneTree(source, map, created, sources);
			foreach (Component c in sources)
			{
				CopyFields(c, (Component)map[c], map);
			}
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position.HasValue ? position.Value : source.transform.position;
			root.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
			root.transform.localScale = source.transform.lossyScale;
			if (!Engine.IsLoading)
			{
				Engine.ReleaseHeld(created);
			}
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<GameObject> created, List<Component> sources)
		{
			GameObject clone = new GameObject(source.name);
			if (!clone.isAsset)
			{
				clone.holdMessages = true;
			}
			created.Add(clone);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.activeSelfFlag = source.activeSelfFlag;
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (!(c is Transform) && !c.destroyed)
				{
					map[c] = Engine.AddComponent(clone, c.GetType(), false);
					sources.Add(c);
				}
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childClone = CloneTree(child.go, map, created, sources);
				childClone.transform.parentTransform = clone.transform;
				clone.transform.children.Add(childClone.transform);
			}
			return clone;
		}

		static void CopyFields(Component source, Component target, Dictionary<object, object> map)
		{
			bool engineOwned = source.GetType().Assembly == typeof(Object).Assembly;
			Behaviour behaviour = source as Behaviour;
			if (behaviour != null)
			{
				((Behaviour)target).enabledFlag = behaviour.enabledFlag;
			}
			CopyObjectFields(source, target, map, engineOwned, 0);
		}

		static void CopyObjectFields(object source, object target, Dictionary<object, object> map, bool engineOwned, int depth)
		{
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					if (!engineOwned && ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || f.IsInitOnly))
					{
						continue;
					}
					object value = CopyValue(f.GetValue(source), map, engineOwned, depth);
					if (value != Skip)
					{
						f.SetValue(target, value);
					}
				}
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map, bool engineOwned, int depth)
		{
			// A null field stays null in the clone in this stub, unlike Unity, whose serializer
			// gives a null array, List or serializable class field an empty instance in the copy.
			if (value == null || value is string)
			{
				return value;
			}
			Type type = value.GetType();
			if (value is Object)
			{
				object mapped;
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			if (type.IsValueType)
			{
				return value;
			}
			if (depth > 7)
			{
				return Skip;
			}
			if (type.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object element = CopyValue(source.GetValue(i), map, engineOwned, depth + 1);
					copy.SetValue(element == Skip ? null : element, i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList source = (IList)value;
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in source)
				{
					object element = CopyValue(item, map, engineOwned, depth + 1);
					copy.Add(element == Skip ? null : element);
				}
				return copy;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !engineOwned && type.Assembly != typeof(object).Assembly)
			{
				object copy = Activator.CreateInstance(type, true);
				CopyObjectFields(value, copy, map, false, depth + 1);
				return copy;
			}
			return engineOwned ? value : Skip;
		}
	}
}
