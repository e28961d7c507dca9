/*
 * Adds four extra screen anchors, CUSTOM_4 to CUSTOM_7. Each one is offset from its parent by a
 * fixed fraction of the screen size: width/15 or width/40 across, and height/40 or height/15 down.
 * PositionAnchor places each anchor and stores it in a field, AddInterfaceGameObject parents
 * objects under it, and UpdateHolders moves the anchors again, and scales them if enabled, when
 * the size changes.
 */
using UnityEngine;

public class GameScaleInterface : ScaleInterface
{
	/// <summary>
	/// Each field stays null until PositionAnchor sees its alignment, so the null checks in
	/// UpdateHolders skip anchors that were never placed.
	/// </summary>
	Transform custom4;
	Transform custom5;
	Transform custom6;
	Transform custom7;
	
	public override void AddInterfaceGameObject(Transform targTransform, ScaleAlignment scaleAlignment)
	{
		base.AddInterfaceGameObject(targTransform, scaleAlignment);
		
		switch (scaleAlignment)
		{
		case ScaleAlignment.CUSTOM_4:
			ParentToAnchor(targTransform, scaleAlignment, custom4);
			break;
		case ScaleAlignment.CUSTOM_5:
			ParentToAnchor(targTransform, scaleAlignment, custom5);
			break;
		case ScaleAlignment.CUSTOM_6:
			ParentToAnchor(targTransform, scaleAlignment, custom6);
			break;
		case ScaleAlignment.CUSTOM_7:
			ParentToAnchor(targTransform, scaleAlignment, custom7);
			break;
		}
	}
	
	protected override void PositionAnchor(Transform anchor, ScaleAlignment scaleAlignment)
	{
		base.PositionAnchor(anchor, scaleAlignment);
		
		switch (scaleAlignment)
		{
		case ScaleAlignment.CUSTOM_4:
			// For a 1200 by 800 screen, CUSTOM_4 lands at (80, -20). The y value is negative, so
			// the anchor sits below its parent.
			anchor.localPosition = new Vector3(dimensions.width / 15.0f, -dimensions.height / 40.0f);
			this.custom4 = anchor;
			break;
		case ScaleAlignment.CUSTOM_5:
			anchor.localPosition = new Vector3(dimensions.width / 15.0f, -dimensions.height / 15.0f);
			this.custom5 = anchor;
			break;
		case ScaleAlignment.CUSTOM_6:
			anchor.localPosition = new Vector3(dimensions.width / 40.0f, -dimensions.height / 15.0f);
			this.custom6 = anchor;
			break;
		case ScaleAlignment.CUSTOM_7:
			anchor.localPosition = new Vector3(dimensions.width / 40.0f, -dimensions.height / 40.0f);
			this.custom7 = anchor;
			break;
		}
	}
	
	protected override void UpdateHolders(int w, int h, float scaleF, float wFactor, float hFactor)
	{
		base.UpdateHolders(w, h, scaleF, wFactor, hFactor);
		
		if (custom4 != null)
		{
			// These fractions repeat the ones in PositionAnchor, so a change to one place must be
			// made in the other as well.
			custom4.localPosition = new Vector3(w/15.0f, -h/40.0f);
		}
		if (custom5 != null)
		{
			custom5.localPosition = new Vector3(w/15.0f, -h/15.0f);
		}
		if (custom6 != null)
		{
			custom6.localPosition = new Vector3(w/40.0f, -h/15.0f);
		}
		if (custom7 != null)
		{
			custom7.localPosition = new Vector3(w/40.0f, -h/40.0f);
		}
		
		if (scaleChildren)
		{
			// Every custom anchor gets the same uniform scale, so at scaleF 2 each one becomes (2,
			// 2, 2).
			Vector3 scaleVector = Vector3.one * scaleF;
			if (custom4 != null)
				custom4.localScale = scaleVector;

			if (custom5 != null)
				custom5.localScale = scaleVector;

			if (custom6 != null)
				custom6.localScale = scaleVector;

			if (custom7 != null)
				custom7.localScale = scaleVector;
		}
	}
}
