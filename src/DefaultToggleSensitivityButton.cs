/*
 * Selects the toggle whose tilt matches the stored "tilt" preference (default 1), and stores its
 * own tilt when it is chosen.
 */
using UnityEngine;

public class DefaultToggleSensitivityButton : DefaultToggleButton
{
	public int tilt = 1;

	public override void Start()
	{
		isSelected = PlayerPrefs.GetInt("tilt", 1) == tilt;
		base.Start();
	}

	public override void Select()
	{
		PlayerPrefs.SetInt("tilt", tilt);
		base.Select();
	}
}
