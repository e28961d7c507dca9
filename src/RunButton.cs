/*
 * Starts the character running when the button is released, listening for input only while
 * enabled.
 */
using UnityEngine;

public class RunButton : MonoBehaviour {
	
	public Character character;
	public InputElement inputElement;
	
	void OnEnable() {
		inputElement.inputAction += OnInputAction;
	}
	
	void OnDisable() {
		inputElement.inputAction -= OnInputAction;
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
		
		// A press alone does nothing; only release triggers the run.
		if (action == InputElement.InputAction.UP) {
			character.StartRunning();
		}
	}
}
