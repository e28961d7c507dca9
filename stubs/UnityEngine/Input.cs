// Stand-in for Unity's device input: what the host sets (tilt, axes, buttons, keys, gamepads) and the
// on-screen keyboard, whose text the host types.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<string, int> buttonDownFrames = new Dictionary<string, int>();
		static readonly Dictionary<KeyCode, int> keyUpFrames = new Dictionary<KeyCode, int>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static string[] joysticks = new string[0];

		public static Vector3 acceleration { get; private set; }

		public static string inputString { get { return string.Empty; } }

		/// <summary>
		/// An axis that was never set gives 0 in this stub, while Unity throws for an axis name
		/// that is not set up.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static bool GetButtonDown(string buttonName)
		{
			int frame;
			return buttonDownFrames.TryGetValue(buttonName, out frame) && frame == Engine.frameCount;
		}

		/// <summary>
		/// Nothing here ever adds to keysHeld, so this stub always gives false, unlike Unity, which
		/// is true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key)
		{
			return keysHeld.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			int frame;
			return keyUpFrames.TryGetValue(key, out frame) && frame == Engine.frameCount;
		}

		public static string[] GetJoystickNames()
		{
			return (string[])joysticks.Clone();
		}

		/// <summary>
		/// Only axes are cleared, unlike Unity, which also resets buttons for a frame.
		/// </summary>
		public static void ResetInputAxes()
		{
			axes.Clear();
		}

		// ---- host side

		public static void SetAcceleration(Vector3 value)
		{
			acceleration = value;
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		/// <summary>
		/// The button is down during the next frame only.
		/// </summary>
		public static void PressButton(string buttonName)
		{
			buttonDownFrames[buttonName] = Engine.frameCount + 1;
		}

		public static void ConnectJoystick(string joystickName)
		{
			List<string> list = new List<string>(joysticks);
			list.Add(joystickName);
			joysticks = list.ToArray();
		}
	}

	public enum KeyCode
	{
		None = 0,
		Tab = 9,
		RightShift = 303,
		LeftShift = 304
	}

	public sealed class TouchScreenKeyboard
	{
		static TouchScreenKeyboard current;
		int doneFrame = -1;

		public string text { get; private set; }

		public bool done { get { return doneFrame >= 0 && Engine.frameCount >= doneFrame; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			current = new TouchScreenKeyboard() { text = text };
			return current;
		}

		/// <summary>
		/// Host side: the open keyboard gets the text now and closes a frame later.
		/// </summary>
		public static bool Type(string text)
		{
			if (current == null || current.doneFrame >= 0)
			{
				return false;
			}
			current.text = text;
			current.doneFrame = Engine.frameCount + 2;
			return true;
		}
	}

	public enum TouchScreenKeyboardType
	{
		Default,
		NumberPad = 4
	}
}
