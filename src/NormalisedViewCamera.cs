/*
 * Fits this camera's viewport to a rectangle given as two offsets from a parent camera, so it
 * renders just that region at the parent's scale. Each LateUpdate can refresh the offsets from
 * anchor transforms. It then projects the corners into the parent's viewport to get a rect, scales
 * the orthographic size by that rect's height and recentres the camera on the region. The corner
 * properties turn the offsets from the parent's local directions into world points.
 */
using UnityEngine;

[RequireComponent (typeof (Camera))]
[ExecuteInEditMode]
public class NormalisedViewCamera : MonoBehaviour
{
	public Vector3 tl {
		get {
			return parentCamera.transform.position + parentCamera.transform.TransformDirection (topLeft);
		}
	}

	public Vector3 tr {
		get {
			// tr and bl mix the two offsets, taking x from one corner and y and z from the other.
			return parentCamera.transform.position + parentCamera.transform.TransformDirection (new Vector3 (bottomRight.x, topLeft.y, topLeft.z));
		}
	}

	public Vector3 br {
		get {
			return parentCamera.transform.position + parentCamera.transform.TransformDirection (bottomRight);
		}
	}
	
	public Vector3 bl {
		get {
			return parentCamera.transform.position + parentCamera.transform.TransformDirection (new Vector3 (topLeft.x, bottomRight.y, bottomRight.z));
		}
	}

	public Camera parentCamera;
	public Vector3 topLeft;
	public Vector3 bottomRight;
	public Transform topLeftAnchor;
	public Transform bottomRightAnchor;

	private Rect bounds = new Rect (0f, 0f, 1f, 1f);
	public bool lockPosition = true;

	void LateUpdate() {
		if (topLeftAnchor != null) topLeft = topLeftAnchor.position - parentCamera.transform.position;
		if (bottomRightAnchor != null) bottomRight = bottomRightAnchor.position - parentCamera.transform.position;

		if (lockPosition) {
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			transform.localRotation = Quaternion.identity;
		}

		{
			bounds.x = parentCamera.WorldToViewportPoint (bl).x;
			bounds.y = parentCamera.WorldToViewportPoint (bl).y;
			bounds.width = parentCamera.WorldToViewportPoint (tr).x - bounds.x;
			bounds.height = parentCamera.WorldToViewportPoint (tr).y - bounds.y;
		}

		camera.rect = bounds;
		// Scaling orthographicSize by the viewport height keeps world units per pixel equal to the
		// parent's. For example, height 0.25 with a parent size of 8 gives 4.
		camera.orthographicSize = parentCamera.orthographicSize * camera.rect.height;

		if (lockPosition) {
			// This amounts to moving the camera to the midpoint of tl and br. Its z is then pinned
			// to the parent's depth.
			transform.position -= transform.position - (tl + (br - tl) * 0.5f);
			transform.position = new Vector3 (transform.position.x, transform.position.y, parentCamera.transform.position.z);
		}
	}

	void OnDrawGizmosSelected() {
		topLeft = new Vector3 (topLeft.x, topLeft.y, 1f);
		bottomRight = new Vector3 (bottomRight.x, bottomRight.y, 1f);

		Gizmos.DrawWireSphere (tl, 0.1f);
		Gizmos.DrawWireSphere (br, 0.1f);

		Gizmos.DrawLine (tl, tr);
		Gizmos.DrawLine (tr, br);
		Gizmos.DrawLine (br, bl);
		Gizmos.DrawLine (bl, tl);
	}
}
