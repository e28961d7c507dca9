/// <summary>
/// Shows a Vungle alert in the AlertMenu; its yes or OK button plays Vungle's incentivized video.
/// </summary>
public class AlertHandlerVungle : IAlertHandler
{
	public void HandleAlert(AlertDefinition definition)
	{
		AlertMenu.ClickAction showAd = VungleHandler.DisplayIncentivizedAd;
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", new AlertMenuParams() { alert = definition, yesFunc = showAd, okFunc = showAd });
	}
}
