using System.Collections.Generic;

/// <summary>
/// An alert of the settings' "alerts" list: its title, body and buttons, the name of the handler
/// that shows it, and the criteria that must all be met first.
/// </summary>
public class AlertDefinition : IJSONEntity
{
	public class Button : IJSONEntity
	{
		public string text;

		public void PopulateFromJSON(JSONWrapper json)
		{
			json.Get("text", ref text);
		}
	}

	public string id;
	public string handler = "custom";
	public string title;
	public string body;
	public List<Button> buttons = new List<Button>();
	public List<ICriteria> criteria;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("id", ref id);
		json.Get("handler", ref handler);
		json.Get("title", ref title);
		json.Get("body", ref body);
		json.Get<Button>("buttons", ref buttons);
		criteria = json.GetList<ICriteria>("criteria", Criteria.factories) ?? new List<ICriteria>();
	}

	public bool IsMet()
	{
		foreach (ICriteria item in criteria)
		{
			item.Call();
			if (!item.IsMet())
			{
				return false;
			}
		}
		return true;
	}
}
