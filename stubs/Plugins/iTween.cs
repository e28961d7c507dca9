// Stands in for iTween (Pixelplacement): each tween is an iTween component that runs over its time, frame by frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInExpo,
		easeOutExpo,
		easeInOutQuad,
		easeInOutSine,
		easeInOutCirc,
		easeOutBounce
	}

	public enum LoopType
	{
		pingPong
	}

	string type;
	Hashtable args;
	// The points the tween runs through: positions, euler angles, or the value (or volume) in x.
	Vector3[] points;
	float percentage;
	bool reverse;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		// An odd count of arguments throws at args[i + 1] here, while iTween logs an error and
		// returns null.
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move");
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate");
	}

	/// <summary>
	/// Jumps to "rotation" at once and turns back to the current rotation.
	/// </summary>
	public static void RotateFrom(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		Vector3 current = local ? t.localRotation.eulerAngles : t.rotation.eulerAngles;
		if (local)
			t.localRotation = Quaternion.Euler((Vector3)args["rotation"]);
		else
			t.rotation = Quaternion.Euler((Vector3)args["rotation"]);
		args["rotation"] = current;
		Launch(target, args, "rotate");
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "value");
	}

	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		// The pitch is put in the hash but never read, so only the volume changes, whereas iTween
		// tweens the pitch too.
		AudioTo(target, Hash("volume", volume, "pitch", pitch, "time", time));
	}

	/// <summary>
	/// Fades the target's AudioSource volume, linearly unless an easetype is given.
	/// </summary>
	public static void AudioTo(GameObject target, Hashtable args)
	{
		if (!args.Contains("easetype"))
			args["easetype"] = EaseType.linear;
		Launch(target, args, "audio");
	}

	public static int Count(GameObject target)
	{
		return target.GetComponents<iTween>().Length;
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
	}

	// The start values are read here, on the tween's first frame, as iTween does.
	void Start()
	{
		foreach (iTween other in gameObject.GetComponents<iTween>())
		{
			// A newer tween of the same kind replaces a running one.
			if (other != this && other.type == type && type != "value" && other.points != null)
			{
				other.enabled = false;
				Destroy(other);
			}
		}
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		if (type == "move")
		{
			Vector3 current = local ? transform.localPosition : transform.position;
			if (args.Contains("path"))
			{
				Vector3[] path = (Vector3[])args["path"];
				points = path;
				if (!args.Contains("movetopath") || (bool)args["movetopath"])
				{
					points = new Vector3[path.Length + 1];
					points[0] = current;
					path.CopyTo(points, 1);
				}
				return;
			}
			Vector3 to = args.Contains("position") ? (Vector3)args["position"] : current;
			// Only x overrides a coordinate; y, z, delay, speed and the other keys iTween reads
			// are ignored here.
			if (args.Contains("x"))
				to.x = Convert.ToSingle(args["x"]);
			points = new Vector3[] { current, to };
		}
		else if (type == "rotate")
		{
			Vector3 from = local ? transform.localRotation.eulerAngles : transform.rotation.eulerAngles;
			Vector3 to = (Vector3)args["rotation"];
			to.x = Nearest(from.x, to.x);
			to.y = Nearest(from.y, to.y);
			to.z = Nearest(from.z, to.z);
			points = new Vector3[] { from, to };
		}
		else if (type == "value")
			points = new Vector3[] { new Vector3(Convert.ToSingle(args["from"]), 0f, 0f), new Vector3(Convert.ToSingle(args["to"]), 0f, 0f) };
		else
			points = new Vector3[] { new Vector3(audio.volume, 0f, 0f), new Vector3(Convert.ToSingle(args["volume"]), 0f, 0f) };
	}

	void Update()
	{
		// Without a "time" key the divisor is 0, so the tween ends on its first frame, whereas
		// iTween defaults the time to one second.
		percentage += (reverse ? -Time.deltaTime : Time.deltaTime) / Convert.ToSingle(args["time"]);
		bool done = reverse ? percentage <= 0f : percentage >= 1f;
		if (done)
			percentage = reverse ? 0f : 1f;
		Apply();
		if (!done)
			return;
		if (args.Contains("looptype"))
			reverse = !reverse;
		else
		{
			enabled = false;
			Destroy(this);
		}
		if (args.Contains("oncomplete"))
			Target("oncompletetarget").SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
	}

	void Apply()
	{
		EaseType ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		// The ends are set exactly, since some eases stop just short of them.
		float e = percentage == 0f || percentage == 1f ? percentage : Ease(ease, percentage);
		float f = e * (points.Length - 1);
		int i = Math.Max(0, Math.Min((int)f, points.Length - 2));
		// Path points are joined by straight segments, while iTween runs a curved spline through
		// them.
		Vector3 p = points[i] + (points[i + 1] - points[i]) * (f - i);
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		if (type == "move")
		{
			if (local)
				transform.localPosition = p;
			else
				transform.position = p;
		}
		else if (type == "rotate")
		{
			if (local)
				transform.localRotation = Quaternion.Euler(p);
			else
				transform.rotation = Quaternion.Euler(p);
		}
		else if (type == "value")
		{
			if (args.Contains("onupdate"))
				Target("onupdatetarget").SendMessage((string)args["onupdate"], p.x, SendMessageOptions.DontRequireReceiver);
		}
		else
			audio.volume = p.x;
	}

	GameObject Target(string key)
	{
		return args.Contains(key) ? (GameObject)args[key] : gameObject;
	}

	// The angle equal to "to" that is nearest "from", so a rotation takes the short way round.
	static float Nearest(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f)
			d -= 360f;
		else if (d < -180f)
			d += 360f;
		return from + d;
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.easeInExpo:
				return (float)Math.Pow(2, 10 * (t - 1));
			case EaseType.easeOutExpo:
				return 1f - (float)Math.Pow(2, -10 * t);
			case EaseType.easeInOutQuad:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInOutSine:
				return (1f - (float)Math.Cos(Math.PI * t)) / 2f;
			case EaseType.easeInOutCirc:
				return t < 0.5f ? (1f - (float)Math.Sqrt(1 - 4 * t * t)) / 2f : (1f + (float)Math.Sqrt(1 - (2 * t - 2) * (2 * t - 2))) / 2f;
			case EaseType.easeOutBounce:
				if (t < 1f / 2.75f)
					return 7.5625f * t * t;
				if (t < 2f / 2.75f)
					return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
				if (t < 2.5f / 2.75f)
					return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
				return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
			default:
				return t;
		}
	}
}
