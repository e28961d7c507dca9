/*
 * Button that makes the character jump on press and shrinks itself to 90% of its Start scale until
 * release.
 */
using UnityEngine;

public class JumpButton : MonoBehaviour {
	
	public Character character;
	public InputElement inputElement;
	public GeekSprite sprite;
	
	private Vector3 origScale;

	void Start(){
		// The scale is recorded once, so repeated presses never compound the shrink.
		origScale = transform.localScale;
	}
	
	void OnEnable() {
		inputElement.inputAction += OnInputAction;
	}
	
	void OnDisable() {
		inputElement.inputAction -= OnInputAction;
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
		
		if (action == InputElement.InputAction.DOWN) {
			character.Jump();
			transform.localScale = origScale * 0.9f;
		}
		else if (action == InputElement.InputAction.UP) {
			transform.localScale = origScale;
		}
	}
}
