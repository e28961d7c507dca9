/*
 * Turns pointer input on an InputElement into scrolling of the sibling ScrollArea. It also keeps
 * any BoxCollider sized to the area's bounds. A press records the world point, and each later
 * non-release action anchors the area and scrolls by the world movement since the last point.
 * Release or cancel unanchors it and hands over momentum from the input's last vertical delta.
 */
using UnityEngine;

[RequireComponent (typeof (ScrollArea))]
[RequireComponent (typeof (InputElement))]
public class ScrollTouchArea : MonoBehaviour {
	public InputElement inputElement {
		get {
			return GetComponent<InputElement> ();
		}
	}

	public ScrollArea scrollArea {
		get {
			return GetComponent<ScrollArea> ();
		}
	}

	private Vector3 worldStartPoint;
	private BoxCollider boxCollider;
	private Vector3 lastScrollPos;

	void Awake() {
		boxCollider = GetComponent<BoxCollider> ();
	}

	void LateUpdate() {
		if (boxCollider != null) {
			// Dividing by lossyScale undoes this object's scale, so the collider matches
			// boundExtents once scaled.
			boxCollider.size = new Vector3 (scrollArea.boundExtents.width/transform.lossyScale.x, scrollArea.boundExtents.height/transform.lossyScale.y, 0.5f);
			boxCollider.center = new Vector3 (scrollArea.boundExtents.xMin/transform.lossyScale.x + boxCollider.size.x*0.5f, scrollArea.boundExtents.yMin/transform.lossyScale.y + boxCollider.size.y*0.5f, 0.5f);
		}
	}
	
	void OnEnable () {
		inputElement.inputAction += HandleInputAction;
	}

	void OnDisable () {
		inputElement.inputAction -= HandleInputAction;
	}

	private void HandleInputAction (InputElement element, InputElement.InputAction action, IInput input) {
		Vector3 worldPoint = input.GetInputCamera ().camera.ScreenToWorldPoint (new Vector3 (input.GetPosition ().x, input.GetPosition ().y, 0));
		if (action == InputElement.InputAction.UP || action == InputElement.InputAction.CANCELLED) {
			scrollArea.isAnchored = false;
			scrollArea.momentumY = -input.DeltaMovement ().y * 0.002f;
		} else if (action == InputElement.InputAction.DOWN) {
			lastScrollPos = worldPoint;
		} else {
			scrollArea.isAnchored = true;
			Vector3 scrollBy = worldPoint - lastScrollPos;
			scrollArea.ScrollBy (scrollBy.x, scrollBy.y);
			lastScrollPos = worldPoint;
		}
	}
	

}
