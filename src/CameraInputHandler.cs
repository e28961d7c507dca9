using UnityEngine;

/// <summary>
/// The game's input path, on a UI camera: a pointer pressed on an input element reaches it as
/// OnNewInput; released on it, as OnInputUp; released elsewhere, as OnInputMoveOut. Every action
/// is raised on inputAction before the element gets it. There is no touch screen here, so the host
/// presses and releases the pointer on an element.
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraInputHandler : MonoBehaviour
{
	private class Pointer : IInput
	{
		public CameraInputHandler handler;
		public InputElement element;
		public Vector3 start;
		public Vector3 last;
		public Vector3 position;

		public Vector3 GetPosition()
		{
			return position;
		}

		public Vector3 DeltaMovement()
		{
			return position - last;
		}

		public CameraInputHandler GetInputCamera()
		{
			return handler;
		}

		/// <summary>
		/// A pointer that moved 10 pixels or more is a drag.
		/// </summary>
		public bool IsConsideredClick()
		{
			return (position - start).magnitude < 10f;
		}
	}

	public event InputElement.OnInputAction inputAction;

	private Pointer pointer;

	public void Press(InputElement element)
	{
		Vector3 position = ScreenPoint(element);
		pointer = new Pointer() { handler = this, element = element, start = position, last = position, position = position };
		Send(InputElement.InputAction.DOWN);
		element.OnNewInput(pointer);
	}

	public void Release(InputElement element)
	{
		pointer.last = pointer.position;
		pointer.position = ScreenPoint(element);
		if (element == pointer.element)
		{
			Send(InputElement.InputAction.UP);
			pointer.element.OnInputUp(pointer);
		}
		else
		{
			Send(InputElement.InputAction.OUT);
			pointer.element.OnInputMoveOut(pointer);
		}
		pointer = null;
	}

	private void Send(InputElement.InputAction action)
	{
		if (inputAction != null)
		{
			inputAction(pointer.element, action, pointer);
		}
	}

	private Vector3 ScreenPoint(InputElement element)
	{
		Vector3 viewport = camera.WorldToViewportPoint(element.transform.position);
		return new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, 0f);
	}
}
