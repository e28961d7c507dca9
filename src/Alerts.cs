using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Remote alerts: each entry of the settings' "alerts" list goes to the handler it names once its
/// criteria are all met, at most once a session and never again after the player closed it.
/// Alerts are handed out whenever a handler is added and whenever the settings are updated.
/// </summary>
public static class Alerts
{
	private static Dictionary<string, IAlertHandler> handlers = new Dictionary<string, IAlertHandler>() { { "custom", new CustomAlertHandler() } };

	private static List<string> shownIds = new List<string>();

	static Alerts()
	{
		GameSettings.gameSettingsUpdated += ShowAlerts;
	}

	public static void AddHandler(string name, IAlertHandler handler)
	{
		handlers[name] = handler;
		ShowAlerts();
	}

	/// <summary>
	/// Records the button the alert was closed with, which keeps it from showing again.
	/// </summary>
	public static void CloseAlert(AlertDefinition alert, string pressedButtonLabel)
	{
		PlayerPrefs.SetString("alertClosed" + alert.id, pressedButtonLabel);
		PlayerPrefs.Save();
	}

	private static void ShowAlerts()
	{
		List<AlertDefinition> alerts = new List<AlertDefinition>();
		GameSettings.instance.definition.data.Get<AlertDefinition>("alerts", ref alerts);
		foreach (AlertDefinition alert in alerts)
		{
			if (handlers.ContainsKey(alert.handler) && !shownIds.Contains(alert.id) && PlayerPrefs.GetString("alertClosed" + alert.id, string.Empty) == string.Empty && alert.IsMet())
			{
				shownIds.Add(alert.id);
				handlers[alert.handler].HandleAlert(alert);
			}
		}
	}
}
