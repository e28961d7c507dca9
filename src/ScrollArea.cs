using System;
using UnityEngine;

/// <summary>
/// Scrolls its content up and down inside the visible bounds. Both rects are in world units from
/// this transform; the content hangs down from its top, so its y is minus its height.
/// </summary>
public class ScrollArea : MonoBehaviour
{
	public Rect boundExtents;
	public Rect contentExtents;

	public Transform content;

	/// <summary>
	/// Held by a finger: momentum waits until it lets go.
	/// </summary>
	public bool isAnchored;

	/// <summary>
	/// Scroll per frame after a fling; it dies down by a tenth each frame.
	/// </summary>
	public float momentumY;

	/// <summary>
	/// Whether ScrollToVertical glides to its place rather than jumping.
	/// </summary>
	public bool softY = true;

	private float scrollY;
	private float targetY;

	private float maxScrollY
	{
		get
		{
			return Math.Max(0f, contentExtents.height - boundExtents.height);
		}
	}

	public void ScrollBy(float x, float y)
	{
		MoveTo(scrollY + y);
		targetY = scrollY;
	}

	/// <summary>
	/// Scrolls to the fraction t of the list: 0 shows its top, 1 its bottom.
	/// </summary>
	public void ScrollToVertical(float t)
	{
		targetY = Math.Min(t, 1f) * maxScrollY;
		if (!softY)
		{
			MoveTo(targetY);
		}
	}

	private void MoveTo(float y)
	{
		y = Math.Min(Math.Max(y, 0f), maxScrollY);
		content.Translate(new Vector3(0f, y - scrollY, 0f), Space.World);
		scrollY = y;
	}

	private void Update()
	{
		if (!isAnchored && momentumY != 0f)
		{
			ScrollBy(0f, momentumY);
			momentumY = Math.Abs(momentumY) < 0.001f ? 0f : momentumY * 0.9f;
		}
		else if (targetY != scrollY)
		{
			MoveTo(Math.Abs(targetY - scrollY) < 0.001f ? targetY : scrollY + (targetY - scrollY) * 0.3f);
		}
	}
}
