/*
 * Lists the free-coins offers read from the settings' freeCoins data. ProcessOpen clones one
 * button per offer under buttonParent and keeps each in buttons. Enable and Disable hook and
 * unhook the back button and those buttons. A release on back runs the optional closeFunc and then
 * closes; a release on an offer runs its remote action when that action is valid.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Lists the free-coins offers from the settings, one FreeCoinsButton each, stacked down from
/// buttonParent. A press runs the offer's remote action; back closes.
/// </summary>
public class GetFreeCoinsMenu : Window2
{
	public InputElement backButton;
	public FreeCoinsButton buttonPrefab;
	public Transform buttonParent;
	public float buttonSpacing = 4f;

	private GetFreeCoinsMenuParams param;
	private List<FreeCoinsButton> buttons = new List<FreeCoinsButton>();

	protected override void Enable()
	{
		backButton.inputAction += OnInputAction;
		foreach (FreeCoinsButton button in buttons)
		{
			button.inputElement.inputAction += OnInputAction;
		}
	}

	protected override void Disable()
	{
		backButton.inputAction -= OnInputAction;
		foreach (FreeCoinsButton button in buttons)
		{
			button.inputElement.inputAction -= OnInputAction;
		}
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action != InputElement.InputAction.UP)
			return;

		if (target == backButton)
		{
			if (param != null && param.closeFunc != null)
			{
				param.closeFunc();
			}
			CloseSelf();
			return;
		}

		// Finds the offer button whose inputElement sent the release.
		FreeCoinsButton pressed = buttons.Find(button => button.inputElement == target);
		if (pressed.item.action.IsValid())
		{
			RemoteActionManager.HandleRemoteAction(pressed.item.action);
		}
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		param = parameters as GetFreeCoinsMenuParams;

		List<FreeCoinsItem> items = new List<FreeCoinsItem>();
		GameSettings.instance.definition.data.Get<FreeCoinsItem>("freeCoins", ref items);
		for (int i = 0; i < items.Count; i++)
		{
			GameObject go = Instantiate(buttonPrefab.gameObject) as GameObject;
			go.transform.parent = buttonParent;
			// Buttons stack downward: with spacing 4 the third offer (i = 2) sits at y = -8.
			go.transform.localPosition = new Vector3(0f, -i * buttonSpacing, 0f);
			FreeCoinsButton button = go.GetComponent<FreeCoinsButton>();
			button.SetItem(items[i]);
			buttons.Add(button);
		}

		OnOpenComplete();
		yield break;
	}
}
