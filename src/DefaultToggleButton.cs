/*
 * Makes DefaultButton one option of a group. A selected toggle shows a fixed solid text color and
 * is disabled, which unsubscribes its input handler until it is unselected.
 */
using System;
using UnityEngine;

public class DefaultToggleButton : DefaultButton
{
	public bool isSelected;

	private Color origColor;

	private bool origIsGradient;

	private Color origColor2;

	public event Action<DefaultToggleButton> onSelect;

	public override void Awake()
	{
		base.Awake();
		origColor = mainText.color;
		origIsGradient = mainText.useGradient;
		if (origIsGradient)
		{
			origColor2 = mainText.color2;
		}
	}

	public override void Start()
	{
		base.Start();
		RefreshToggle();
	}

	public void RefreshToggle()
	{
		if (isSelected)
		{
			mainText.color = new Color(0.9098039f, 0.7882353f, 0.49019608f);
			// Also updates the base class's saved color, so Unhighlight restores the toggle's
			// color and not the one saved in Awake.
			origTextColor = mainText.color;
			mainText.useGradient = false;
			mainText.Commit();
		}
		else
		{
			mainText.color = origColor;
			origTextColor = mainText.color;
			mainText.useGradient = origIsGradient;
			if (mainText.useGradient)
			{
				mainText.color2 = origColor2;
			}
			mainText.Commit();
		}
		base.enabled = !isSelected;
	}

	public override void Select()
	{
		// isSelected is not changed here, so RefreshToggle must be called after it is set.
		if (this.onSelect != null)
		{
			this.onSelect(this);
		}
		base.Select();
	}
}
