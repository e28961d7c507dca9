using UnityEngine;

/// <summary>
/// A rect of width by height in world units centred on this transform, with padding inside its
/// edges; each frame it updates its position.
/// </summary>
public class PaddedRect : MonoBehaviour
{
	public float width = 1f;
	public float height = 1f;
	public float padding;

	public float innerWidth
	{
		get
		{
			return width - padding * 2f;
		}
	}

	public Vector3 left
	{
		get
		{
			return transform.position - new Vector3(width * 0.5f, 0f, 0f);
		}
	}

	public Vector3 right
	{
		get
		{
			return transform.position + new Vector3(width * 0.5f, 0f, 0f);
		}
	}

	public Vector3 top
	{
		get
		{
			return transform.position + new Vector3(0f, height * 0.5f, 0f);
		}
	}

	public Vector3 bottom
	{
		get
		{
			return transform.position - new Vector3(0f, height * 0.5f, 0f);
		}
	}

	/// <summary>
	/// A plain rect stays where it is; PaddedRectPositioned follows the rects it is locked to.
	/// </summary>
	public virtual void UpdatePosition()
	{
	}

	private void LateUpdate()
	{
		UpdatePosition();
	}
}
