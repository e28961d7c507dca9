/// <summary>
/// The alert AlertMenu shows, and the actions of its yes, no and OK buttons.
/// </summary>
public class AlertMenuParams : Window2Params
{
	public AlertDefinition alert;

	public AlertMenu.ClickAction yesFunc;
	public AlertMenu.ClickAction noFunc;
	public AlertMenu.ClickAction okFunc;
}
