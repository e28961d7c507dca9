/*
 * On start, runs the scene loader's GoToNextScene coroutine on this object.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour {
	
	void Start () {
        StartCoroutine(SceneLoader.GetInstance().GoToNextScene());
	}
	
}
