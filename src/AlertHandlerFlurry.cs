/// <summary>
/// Shows a Flurry alert in the AlertMenu; its yes or OK button shows Flurry's ad.
/// </summary>
public class AlertHandlerFlurry : IAlertHandler
{
	public void HandleAlert(AlertDefinition definition)
	{
		AlertMenu.ClickAction showAd = delegate { FlurryHandler.DisplayAd(FlurryHandler.adSpace); };
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", new AlertMenuParams() { alert = definition, yesFunc = showAd, okFunc = showAd });
	}
}
