using UnityEngine;

/// <summary>
/// A pointer, as input elements see it: where it is on screen, how far it moved since its last
/// report, the camera handler it came through, and whether it is still a click.
/// </summary>
public interface IInput
{
	Vector3 GetPosition();

	Vector3 DeltaMovement();

	CameraInputHandler GetInputCamera();

	bool IsConsideredClick();
}
