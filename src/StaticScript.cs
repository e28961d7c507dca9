using UnityEngine;

// Keeps persistent scripts grouped under one container that survives scene loads
public class StaticScript : MonoBehaviour {
	/// <summary>
	/// One container is shared by every subclass and is created by whichever StaticScript wakes
	/// first.
	/// </summary>
	private static GameObject container = null;
	
	protected virtual void Awake() {
		if(!container){
			container = new GameObject("StaticScripts");
			DontDestroyOnLoad(container);
		}
		
		// Reparenting under the persistent container groups the scripts. DontDestroyOnLoad is
		// still called on each object itself.
		transform.parent = container.transform;
		DontDestroyOnLoad(gameObject);
	}
}
