/// <summary>
/// Tapjoy's native side sends remote actions, as JSON {"type","payload"}, to this object by name.
/// </summary>
public class TapjoyRemoteActionHandler : StaticScript
{
	public void HandleRemoteAction(string json)
	{
		RemoteAction action = new RemoteAction();
		action.PopulateFromJSON(new JSONWrapper(json));
		if (action.IsValid())
		{
			RemoteActionManager.HandleRemoteAction(action);
		}
	}
}
