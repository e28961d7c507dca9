/*
 * Carries the email and age from one signup window to the next.
 */
using UnityEngine;

public class EmailSubscribeResultMenuParams : Window2Params
{
	public string email;
	public string age;
}
