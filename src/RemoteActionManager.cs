/*
 * Holds a remote action's type and payload read from JSON, and broadcasts actions through one
 * static event.
 */
using System;
using UnityEngine;

[Serializable]
public class RemoteAction : IJSONEntity {

	public string type = string.Empty;
	public string payload = string.Empty;
	
	public override string ToString ()
	{
		return "[RemoteAction( type="+type+", payload="+payload+")]";
	}

	/// <summary>
	/// Valid only when both type and payload are non-empty.
	/// </summary>
	public bool IsValid() {
		return ((type.Length > 0)&&(payload.Length>0));
	}
	
	public void PopulateFromJSON (JSONWrapper json) {
		json.Get("type", ref type);
		json.Get("payload", ref payload);
	}
}

public class RemoteActionManager{
	
	public delegate void RemoteActionEvent (RemoteAction action);
	public static event RemoteActionEvent onRemoteAction;
	public RemoteActionManager(){}
	/// <summary>
	/// Drops null but does not check IsValid; nothing happens if no one subscribes.
	/// </summary>
	public static void HandleRemoteAction(RemoteAction action){
		if(action == null){return;}
		RaiseRemoteAction(action);
	}
	static void RaiseRemoteAction(RemoteAction action){
		if (onRemoteAction != null) {
			onRemoteAction(action);
		}
	}
}
