/*
 * On press, restores timeScale to 1, undoing a pause, and loads the InitLoad scene.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour {

	public Character character;
	public InputElement inputElement;
	
	void OnEnable() {
		inputElement.inputAction += OnInputAction;
	}
	
	void OnDisable() {
		inputElement.inputAction -= OnInputAction;
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {	
		if (action == InputElement.InputAction.DOWN) {
			// Set before loading, because timeScale carries across scene loads and would otherwise
			// stay 0.
			Time.timeScale = 1;
			Application.LoadLevel("InitLoad");
		}
	}
}
