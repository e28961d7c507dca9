/*
 * Holds an alert, currency ID, amount and OK callback as window parameters.
 */
using UnityEngine;

public class AlertGainedCurrencyMenuParams : Window2Params {
	public AlertDefinition alert;
	public string currencyID;
	public int amount;
	
	public AlertMenu.ClickAction okFunc;
	
	public AlertGainedCurrencyMenuParams(){}
}
