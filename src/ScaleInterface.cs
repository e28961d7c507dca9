using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places interface anchors on the screen, in pixels from its top-left corner with y down, and
/// parents each InterfaceAlignment below it to the anchor of its alignment. When the screen size
/// changes it moves the anchors and, with scaleChildren, scales them by the change.
/// </summary>
public class ScaleInterface : MonoBehaviour
{
	public Rect dimensions;

	public bool scaleChildren;

	private Vector2 startSize;

	private Dictionary<ScaleAlignment, Transform> anchors = new Dictionary<ScaleAlignment, Transform>();

	private void Start()
	{
		dimensions = new Rect(0f, 0f, Screen.width, Screen.height);
		startSize = new Vector2(Screen.width, Screen.height);
		foreach (InterfaceAlignment item in GetComponentsInChildren<InterfaceAlignment>())
		{
			AddInterfaceGameObject(item.transform, item.scaleAlignment);
		}
	}

	private void Update()
	{
		if (Screen.width != dimensions.width || Screen.height != dimensions.height)
		{
			dimensions = new Rect(0f, 0f, Screen.width, Screen.height);
			float wFactor = Screen.width / startSize.x;
			float hFactor = Screen.height / startSize.y;
			UpdateHolders(Screen.width, Screen.height, wFactor < hFactor ? wFactor : hFactor, wFactor, hFactor);
		}
	}

	/// <summary>
	/// Makes the alignment's anchor on first use; the corners and the centre take their targets
	/// here, a subclass's own alignments in its override.
	/// </summary>
	public virtual void AddInterfaceGameObject(Transform targTransform, ScaleAlignment scaleAlignment)
	{
		if (!anchors.ContainsKey(scaleAlignment))
		{
			Transform anchor = new GameObject(scaleAlignment.ToString()).transform;
			anchor.parent = transform;
			anchors[scaleAlignment] = anchor;
			PositionAnchor(anchor, scaleAlignment);
		}
		if (scaleAlignment < ScaleAlignment.CUSTOM_4)
		{
			ParentToAnchor(targTransform, scaleAlignment, anchors[scaleAlignment]);
		}
	}

	protected virtual void PositionAnchor(Transform anchor, ScaleAlignment scaleAlignment)
	{
		if (scaleAlignment < ScaleAlignment.CUSTOM_4)
		{
			anchor.localPosition = AnchorPosition(scaleAlignment, dimensions.width, dimensions.height);
		}
	}

	protected virtual void UpdateHolders(int w, int h, float scaleF, float wFactor, float hFactor)
	{
		foreach (KeyValuePair<ScaleAlignment, Transform> anchor in anchors)
		{
			if (anchor.Key < ScaleAlignment.CUSTOM_4)
			{
				anchor.Value.localPosition = AnchorPosition(anchor.Key, w, h);
				if (scaleChildren)
				{
					anchor.Value.localScale = Vector3.one * scaleF;
				}
			}
		}
	}

	/// <summary>
	/// Moves target under the anchor, keeping where it is on screen.
	/// </summary>
	protected void ParentToAnchor(Transform target, ScaleAlignment scaleAlignment, Transform anchor)
	{
		target.parent = anchor;
	}

	private Vector3 AnchorPosition(ScaleAlignment scaleAlignment, float w, float h)
	{
		switch (scaleAlignment)
		{
		case ScaleAlignment.TOP_RIGHT:
			return new Vector3(w, 0f);
		case ScaleAlignment.BOTTOM_LEFT:
			return new Vector3(0f, -h);
		case ScaleAlignment.BOTTOM_RIGHT:
			return new Vector3(w, -h);
		case ScaleAlignment.CENTER:
			return new Vector3(w * 0.5f, -h * 0.5f);
		}
		return Vector3.zero;
	}
}
