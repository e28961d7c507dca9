using System.Collections;
using UnityEngine;

/// <summary>
/// The end of a run: shows the run's coins, the best score, the level, how far through it the
/// run got and a tip, and banks the run's coins. Both buttons reload the game from InitLoad, into
/// another run or the main menu.
/// </summary>
public class GameOverMenu : Window2
{
	public tk2dTextMesh titleLabel;
	public tk2dTextMesh coinsLabel;
	public tk2dTextMesh bestLabel;
	public tk2dTextMesh stageLabel;
	public tk2dTextMesh progressLabel;
	public MultilineText tipLabel;
	public InputElement playButton;
	public InputElement menuButton;

	protected override void Enable()
	{
		playButton.inputAction += OnInputAction;
		menuButton.inputAction += OnInputAction;
	}

	protected override void Disable()
	{
		playButton.inputAction -= OnInputAction;
		menuButton.inputAction -= OnInputAction;
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
			GameManager.GetInstance().initialMode = (target == playButton) ? InitialMode.GAME : InitialMode.MAIN_MENU;
			Application.LoadLevel("InitLoad");
		}
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		GameOverMenuParams param = (GameOverMenuParams)parameters;
		// Nothing else banks a run's coins, so they go into the wallet here, once per run.
		GameManager.GetInstance().coins.AddAmount(param.earnedCoins);
		SetLabel(titleLabel, param.isWin ? "YOU WIN!" : "GAME OVER");
		SetLabel(coinsLabel, param.earnedCoins.ToString());
		SetLabel(bestLabel, "BEST " + param.bestCoins);
		SetLabel(stageLabel, "LEVEL " + param.stage);
		SetLabel(progressLabel, Mathf.RoundToInt(param.progress * 100) + "%");
		tipLabel.UpdateText(param.tip.ToUpper());
		OnOpenComplete();
		yield break;
	}

	private void SetLabel(tk2dTextMesh label, string text)
	{
		label.text = text;
		label.Commit();
	}
}
