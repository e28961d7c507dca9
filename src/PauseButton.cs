/*
 * Press shrinks the button to 90% scale. Release restores the scale, sets timeScale to 0 and opens
 * the PauseMenu overlay. The app going to the background does the same.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public Character character;
	public InputElement inputElement;
	public GeekSprite sprite;

	private Vector3 origScale;
	
	void Start(){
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
			transform.localScale = origScale * 0.9f;
		}
		else if (action == InputElement.InputAction.UP) {
			Activate();
		}
	}

	public void Activate ()
	{
		transform.localScale = origScale;
		// This stops scaled time until RestartButton sets timeScale back to 1.
		Time.timeScale = 0;
		WindowManager2.GetInstance().OpenWindowOverlay("PauseMenu");
	}

	void OnApplicationPause(bool isPausing)
	{
		if (isPausing)
		{
			Activate();
		}
	}
}
