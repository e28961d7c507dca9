/*
 * Attaches one input handler to the close and progress buttons while the panel is enabled and
 * detaches it on disable, so the handler is never subscribed twice.
 */
using UnityEngine;

public class ContentPanel : MonoBehaviour
{
	public InputElement closeButton;

	public InputElement progressButton;

	public tk2dTextMesh progressText;

	private void Start()
	{
	}

	public void Apply(PurchasableItem item)
	{
	}

	private void OnEnable()
	{
		closeButton.inputAction += OnInputAction;
		progressButton.inputAction += OnInputAction;
	}

	private void OnDisable()
	{
		closeButton.inputAction -= OnInputAction;
		progressButton.inputAction -= OnInputAction;
	}

	private void OnInputAction(InputElement element, InputElement.InputAction action, IInput input)
	{
	}
}
