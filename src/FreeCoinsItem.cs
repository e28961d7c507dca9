/// <summary>
/// One offer of the free-coins menu, from the settings' "freeCoins" list: its text, its button
/// label (e.g. "500Coins") and the remote action a press runs.
/// </summary>
public class FreeCoinsItem : IJSONEntity
{
	public string text = string.Empty;
	public string button = string.Empty;
	public RemoteAction action = new RemoteAction();

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("text", ref text);
		json.Get("button", ref button);
		json.Get<RemoteAction>("action", ref action);
	}
}
