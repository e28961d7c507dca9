// Stand-in for Unity's audio, animation and rendering types: nothing is drawn or played; each holds
// the values it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		bool playing;

		/// <summary>
		/// isPlaying stays true from Play until Stop, whereas in Unity it turns false when a
		/// non-looping clip ends.
		/// </summary>
		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = clip != null;
		}

		public void Stop()
		{
			playing = false;
		}

		/// <summary>
		/// The body is empty, so nothing plays, unlike Unity, which plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public sealed class AnimationClip : Object
	{
	}

	public sealed class AnimationState
	{
		public int layer;
		// Clips are blank here: each lasts a second.
		public float length = 1f;
		public float speed = 1f;
		public float time;
		public float weight;
		public WrapMode wrapMode;
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public sealed class Animation : Behaviour
	{
		[NonSerialized]
		Dictionary<string, AnimationState> states;
		string playing;

		/// <summary>
		/// An unknown name creates and keeps a new state here, whereas Unity returns null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				if (states == null)
				{
					states = new Dictionary<string, AnimationState>();
				}
				AnimationState state;
				if (!states.TryGetValue(name, out state))
				{
					state = new AnimationState();
					states[name] = state;
				}
				return state;
			}
		}

		public bool Play()
		{
			return true;
		}

		/// <summary>
		/// Any name gives true, whereas Unity gives false when no such clip exists.
		/// </summary>
		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}

		public void Stop(string name)
		{
			if (playing == name)
			{
				playing = null;
			}
		}
	}

	public class Shader : Object
	{
	}

	public class Texture : Object
	{
		public int width { get; internal set; } = 256;
		public int height { get; internal set; } = 256;
	}

	/// <summary>
	/// A blank placeholder: the game's art is not here.
	/// </summary>
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// The body is empty, so pixels are never copied from the active RenderTexture as they are
		/// in Unity.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
		}

		public void Apply()
		{
		}
	}

	public sealed class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			return new RenderTexture() { width = width, height = height };
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
		}

		public void Release()
		{
		}

		public void DiscardContents()
		{
		}
	}

	public sealed class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		[NonSerialized]
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		/// <summary>
		/// Values are stored apart from the color field, so SetColor("_Color", c) leaves color
		/// unchanged, unlike Unity, where both reach the same property.
		/// </summary>
		public void SetColor(string propertyName, Color value)
		{
			properties[propertyName] = value;
		}

		public void SetFloat(string propertyName, float value)
		{
			properties[propertyName] = value;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		public Material material
		{
			// This returns the shared material itself, whereas Unity's getter gives the renderer
			// its own copy on first use.
			get { return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class SkinnedMeshRenderer : Renderer
	{
	}

	public sealed class Mesh : Object
	{
		public Vector2[] uv = new Vector2[0];
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>
		/// The viewport point of a world point seen through this camera (perspective, looking along
		/// its forward axis).
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * Math.Abs(local.z);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return new Vector3(halfWidth == 0 ? 0.5f : 0.5f + local.x / (2 * halfWidth), halfHeight == 0 ? 0.5f : 0.5f + local.y / (2 * halfHeight), local.z);
		}

		/// <summary>
		/// The world point under a screen point, as an orthographic UI camera sees it.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public sealed class ParticleEmitter : Component
	{
		public bool emit;
	}

	public sealed class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest)
		{
		}

		public static void DrawTexture(Rect screenRect, Texture texture, Material mat)
		{
		}
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static void Label(Rect position, string text)
		{
		}
	}

	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
