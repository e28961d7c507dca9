/*
 * Gives a button a pressed look, optional highlighting and a sound on release. Awake saves the
 * original colors for Unhighlight, and Start caches the rest and pressed positions. The input
 * handler moves the text and background between those positions on press and release, and calls
 * the overridable Select only on a release over the button.
 */
using UnityEngine;

public class DefaultButton : MonoBehaviour
{
	public InputElement inputElement;

	public tk2dTextMesh mainText;

	public GameObject bg;

	public GeekSprite background;

	/// <summary>
	/// Holds the array that was in the sprite config at Awake. Highlight assigns a new array
	/// instead of editing this one, so Unhighlight can put it back unchanged.
	/// </summary>
	private Color[] origBackgroundColors;

	protected Color origTextColor;

	protected Vector3 origTextPos;

	protected Vector3 downTextPos;

	protected Vector3 origBGPos;

	protected Vector3 downBGPos;

	protected Color startTextCol;

	[HideInInspector]
	public bool isHighlighted;

	public virtual void Awake()
	{
		if (background == null)
		{
			background = GetComponent<GeekSprite>();
		}
		if (background != null)
		{
			origBackgroundColors = background.config.colors;
		}
		if (mainText != null)
		{
			origTextColor = mainText.color;
		}
	}

	public virtual void Start()
	{
		UpdatePositions();
		if (inputElement == null)
		{
			// OnEnable runs before Start, so an element found here is subscribed here.
			inputElement = GetComponent<InputElement>();
			OnEnable();
		}
	}

	/// <summary>
	/// Caches the rest positions, so call it again after moving the text or bg, or a press will
	/// snap them back to the old spots. The pressed offset is 0.1 right and 0.1 down, so (2, 3, 0)
	/// becomes (2.1, 2.9, 0).
	/// </summary>
	public void UpdatePositions()
	{
		if (mainText != null)
		{
			origTextPos = mainText.transform.localPosition;
			downTextPos = new Vector3(origTextPos.x + 0.1f, origTextPos.y - 0.1f, origTextPos.z);
		}
		origBGPos = bg.transform.localPosition;
		downBGPos = new Vector3(origBGPos.x + 0.1f, origBGPos.y - 0.1f, origBGPos.z);
	}

	private void OnEnable()
	{
		if (inputElement != null)
		{
			inputElement.inputAction += OnInputAction;
		}
	}

	private void OnDisable()
	{
		if (inputElement != null)
		{
			inputElement.inputAction -= OnInputAction;
		}
	}

	public void Highlight()
	{
		isHighlighted = true;
		mainText.color = Color.white;
		mainText.Commit();
		Color color = new Color(1f, 0.8f, 0.8f, 1f);
		background.config.colors = new Color[4] { color, color, color, color };
		background.UpdateColors();
	}

	public void Unhighlight()
	{
		isHighlighted = false;
		mainText.color = origTextColor;
		mainText.Commit();
		background.config.colors = origBackgroundColors;
		background.UpdateColors();
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		// OUT restores the rest position without selecting, so dragging off the button cancels the
		// press.
		if (action == InputElement.InputAction.UP || action == InputElement.InputAction.OUT)
		{
			if (mainText != null)
			{
				mainText.transform.localPosition = origTextPos;
			}
			bg.transform.localPosition = origBGPos;
			if (action == InputElement.InputAction.UP)
			{
				Select();
			}
		}
		else if (action == InputElement.InputAction.DOWN)
		{
			if (mainText != null)
			{
				mainText.transform.localPosition = downTextPos;
			}
			bg.transform.localPosition = downBGPos;
		}
	}

	public virtual void Select()
	{
		if (base.audio != null)
		{
			GlobalSoundManager.GetInstance().PlayClip(base.audio.clip);
		}
	}
}
