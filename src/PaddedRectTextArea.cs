/*
 * Re-wraps a TextMesh's text to fit a padded rect, both when the text is set and when the rect's
 * inner width changes. sizeMulti converts that width into the value passed to Wrap.
 */
using UnityEngine;

public class PaddedRectTextArea : MonoBehaviour
{
	public PaddedRect rect;
	public TextMesh target;
	public float sizeMulti = 1f;

	private float lastWidth;
	private string _text = string.Empty;
	public string text {
		get {
			return _text;
		}
		set {
			_text = value;
			Wrap ();
		}
	}

	void Start() {
		text = target.text + string.Empty;
	}

	void LateUpdate() {
		if (rect.innerWidth.Approximately(lastWidth) == false) {
			Wrap ();
		}
	}

	void Wrap() {
		lastWidth = rect.innerWidth;
		int width = Mathf.FloorToInt(rect.innerWidth * sizeMulti);
		target.text = (_text + string.Empty).Wrap (width);
	}
}
