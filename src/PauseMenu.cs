using UnityEngine;

/// <summary>
/// The overlay PauseButton opens with time stopped: resume starts time again and closes it. It
/// also holds the sound toggle and the three tilt sensitivity toggles.
/// </summary>
public class PauseMenu : Window2
{
	public InputElement resumeButton;
	public InputElement soundButton;
	public tk2dTextMesh soundLabel;
	public DefaultToggleSensitivityButton[] tiltButtons;

	protected override void Enable()
	{
		resumeButton.inputAction += OnInputAction;
		soundButton.inputAction += OnInputAction;
		foreach (DefaultToggleSensitivityButton button in tiltButtons)
		{
			button.onSelect += OnSelectTilt;
		}
		UpdateSoundLabel();
	}

	protected override void Disable()
	{
		resumeButton.inputAction -= OnInputAction;
		soundButton.inputAction -= OnInputAction;
		foreach (DefaultToggleSensitivityButton button in tiltButtons)
		{
			button.onSelect -= OnSelectTilt;
		}
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action != InputElement.InputAction.UP)
		{
			return;
		}
		if (target == resumeButton)
		{
			Time.timeScale = 1;
			CloseSelf();
		}
		else if (target == soundButton)
		{
			GlobalSoundManager.GetInstance().ToggleSound();
			UpdateSoundLabel();
		}
	}

	/// <summary>
	/// The chosen toggle has saved its tilt; the others are unselected.
	/// </summary>
	private void OnSelectTilt(DefaultToggleButton selected)
	{
		foreach (DefaultToggleSensitivityButton button in tiltButtons)
		{
			button.isSelected = button == selected;
			button.RefreshToggle();
		}
	}

	private void UpdateSoundLabel()
	{
		soundLabel.text = GlobalSoundManager.GetInstance().isSoundOn ? "SOUND ON" : "SOUND OFF";
		soundLabel.Commit();
	}
}
