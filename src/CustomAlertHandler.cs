/// <summary>
/// Handles an alert by storing its definition and opening the AlertMenu overlay in the Alerts
/// window manager with it.
/// </summary>
public class CustomAlertHandler : IAlertHandler
{
	private AlertDefinition alert;

	public void HandleAlert (AlertDefinition definition)
	{
		alert = definition;
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", new AlertMenuParams() { alert = alert});
	}
}
