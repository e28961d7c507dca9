/*
 * Moves this camera between poses with iTween. InitFromTransition records the current local pose.
 * It then spends two seconds flying the camera back to that pose from the gear-up camera's
 * position, rotation and field of view, along a curved path. ChangeToUphill tweens to the
 * uphillLoc pose. ChangeToNormal tweens back to the pose that InitFromTransition recorded, so that
 * call must come first or the saved pose is all zeros.
 */
using UnityEngine;

public class CharacterCamera : MonoBehaviour
{
	private void Start()
	{
	}

	public void InitFromTransition()
	{
		startPos = base.transform.localPosition;
		startRot = base.transform.localRotation.eulerAngles;
		// Reparenting puts gearUpCamPos in the same local space as this camera, so both
		// localPositions can be mixed in the path.
		gearUpCamPos.parent = base.transform.parent;
		// Example: gear-up at (0, 2, -10) and camera at (0, 4, -6) give a midpoint of (-4, 3, -8).
		Vector3[] path = new Vector3[3];
		path[0] = gearUpCamPos.localPosition;
		// The midpoint, offset 4 units on x, bends the path.
		path[1] = new Vector3((gearUpCamPos.localPosition.x + base.gameObject.transform.localPosition.x) / 2f - 4f, (gearUpCamPos.localPosition.y + base.gameObject.transform.localPosition.y) / 2f, (gearUpCamPos.localPosition.z + base.gameObject.transform.localPosition.z) / 2f);
		path[2] = base.gameObject.transform.localPosition;
		// Snaps to the path start so the flight begins at the gear-up position.
		base.gameObject.transform.localPosition = path[0];
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"time",
			2f,
			"path",
			path,
			"islocal",
			true,
			"movetopath",
			false,
			"easetype",
			iTween.EaseType.easeInOutQuad
		}));
		iTween.RotateFrom(base.gameObject, iTween.Hash(new object[]
		{
			"time",
			2f,
			"islocal",
			true,
			"rotation",
			gearUpCamPos.localRotation.eulerAngles,
			"easetype",
			iTween.EaseType.easeInOutQuad
		}));
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			gearUpCam.fieldOfView,
			"to",
			base.camera.fieldOfView,
			"time",
			2f,
			"onupdate",
			"OnUpdateFOV",
			"onupdatetarget",
			base.gameObject
		}));
		// Runs after ValueTo has read the target field of view, then jumps to the start value so
		// the first frame matches the gear-up camera.
		base.camera.fieldOfView = gearUpCam.fieldOfView;
	}

	void OnUpdateFOV(float fieldOfView)
	{
		base.camera.fieldOfView = fieldOfView;
	}

	private void LateUpdate()
	{
	}

	public void ChangeToUphill()
	{
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"time",
			2f,
			"islocal",
			true,
			"position",
			uphillLoc.localPosition,
			"easetype",
			iTween.EaseType.easeInOutSine
		}));
		iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
		{
			"time",
			2f,
			"islocal",
			true,
			"rotation",
			uphillLoc.localRotation.eulerAngles,
			"easetype",
			iTween.EaseType.easeInOutSine
		}));
	}

	public void ChangeToNormal()
	{
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"time",
			2f,
			"islocal",
			true,
			"position",
			startPos,
			"easetype",
			iTween.EaseType.easeInOutSine
		}));
		iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
		{
			"time",
			2f,
			"islocal",
			true,
			"rotation",
			startRot,
			"easetype",
			iTween.EaseType.easeInOutSine
		}));
	}

	public GameObject parent;

	public Character runner;

	public GameObject monkey;

	public Transform uphillLoc;

	private Vector3 startPos;

	private Vector3 startRot;

	public Camera gearUpCam;

	public Transform gearUpCamPos;
}
