/*
 * Canyon list entry that remembers its CanyonMenu and passes clicked items to its OnSelect.
 */
using UnityEngine;

public class CanyonMenuElement : MenuElement
{
	private CanyonMenu parent;
	
	public CanyonMenuElement()
	{
	}
	
	public void InitDisplay(CanyonMenu parent, CustomisableItem item)
	{
		this.parent = parent;
		
		Init(item);
	}
	
	protected override void Select()
	{
		parent.OnSelect(item);
	}
}
