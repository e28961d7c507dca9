/*
 * Data for the store window: a callback run on closing.
 */
using UnityEngine;

public class StoreMenuParams : Window2Params
{
	public AlertMenu.ClickAction closeFunc;
}
