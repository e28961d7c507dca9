using UnityEngine;

/// <summary>
/// The gear menu's selector: on the gear-type row, the item list and the open info panel the stick
/// first moves within that part, and goes on to the next point only where the part has no further
/// item that way.
/// </summary>
public class GearUpMenuSelector : MenuSelector
{
	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (directionChange == DirectionChange.NONE)
			return;

		int step = directionChange == DirectionChange.RIGHT || directionChange == DirectionChange.DOWN ? 1 : -1;
		bool moved = false;
		switch (currentPoint.id) {
			case "GearType":
				moved = currentPoint.coreObj.GetComponent<GearTypeMenu>().NavigateItems(step);
				break;
			case "ItemList":
				moved = currentPoint.coreObj.GetComponent<GearUpMenu>().NavigateItems(step);
				break;
			case "MainPanel":
				// A closed panel has nothing to move between, so the stick leaves it as before.
				GearInfoPanel panel = currentPoint.coreObj.GetComponent<GearInfoPanel>();
				moved = panel.isOpen && panel.NavigateItems(step);
				break;
		}
		if (moved)
			directionChange = DirectionChange.NONE;
	}
}
