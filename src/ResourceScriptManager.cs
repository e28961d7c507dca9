/*
 * Caches one component per type; each type is loaded once from a Resources prefab that has the
 * type's own name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

// Loads Resource scripts and allows access to them by Type
public class ResourceScriptManager

{		
	private static Dictionary<Type, MonoBehaviour> instances = new Dictionary<Type, MonoBehaviour> ();
    
	public static T GetInstance <T> () where T : MonoBehaviour
	{
		return GetInstance <T> (false);
	}
	
	/// <summary>
	/// Once a type is cached, later calls return that entry and ignore createInstance; false
	/// returns the prefab asset's own component, true a component from an instantiated copy.
	/// </summary>
	public static T GetInstance <T> (bool createInstance) where T : MonoBehaviour
	{
		Type type = typeof (T);
		
		if (instances.ContainsKey (type))
			return instances [type] as T;	
	
		T newInstance;
		if (createInstance) {
			var go = UnityEngine.Object.Instantiate (Resources.Load (type.Name)) as GameObject;
			newInstance = go.GetComponent <T> ();
		} else {
			var script = Resources.Load (type.Name) as GameObject;
			newInstance = script.GetComponent <T> ();
		}
		
		instances.Add (type, newInstance);
		
		return newInstance;
	}    
}
