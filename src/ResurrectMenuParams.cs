/*
 * Data for the resurrect window: two callbacks and a potion cost.
 */
using UnityEngine;

public class ResurrectMenuParams : Window2Params
{
	public AlertMenu.ClickAction yesFunc;
	public AlertMenu.ClickAction waitFunc;
	public int potionCost;
}
