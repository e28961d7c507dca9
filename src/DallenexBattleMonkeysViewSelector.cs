/*
 * Runs a view's menu selector that hands focus back to the overlay's menu: after its delayed
 * start, and on every left press, it pauses itself and calls the menu's Highlight, which resumes
 * the menu's selector.
 */
using UnityEngine;

public class DallenexBattleMonkeysViewSelector : MenuSelector
{
	public DallenexBattleMonkeysViewSelector()
	{
	}

	protected override void Awake()
	{
		this.tweenDist = 0.08f;
		base.Awake();
		this.activeLayer = 30;
	}

	protected override void DoDelayedStart()
	{
		this.GoToMenu();
		this.hasDoneDelayedStart = true;
	}

	private void GoToMenu()
	{
		this.Pause(true);
		DallenexOverlay.instance.menu.Highlight();
	}

	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (this.directionChange != DirectionChange.NONE)
		{
			switch (this.directionChange)
			{
				case DirectionChange.LEFT:
					this.GoToMenu();
					break;
				case DirectionChange.RIGHT:
					break;
				case DirectionChange.UP:
					break;
				case DirectionChange.DOWN:
					break;
			}
			// Cleared so each press is acted on only once.
			this.directionChange = DirectionChange.NONE;
		}
	}
}
