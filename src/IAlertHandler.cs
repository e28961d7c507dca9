/// <summary>
/// Shows an alert; Alerts picks the handler by the name the alert gives.
/// </summary>
public interface IAlertHandler
{
	void HandleAlert(AlertDefinition definition);
}
