/// <summary>
/// Shows a Tapjoy alert in the AlertMenu; its yes or OK button shows Tapjoy's full-screen ad.
/// </summary>
public class AlertHandlerTapjoy : IAlertHandler
{
	public void HandleAlert(AlertDefinition definition)
	{
		AlertMenu.ClickAction showAd = delegate { TapjoyHandler.instance.ShowFullScreenAd(); };
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", new AlertMenuParams() { alert = definition, yesFunc = showAd, okFunc = showAd });
	}
}
