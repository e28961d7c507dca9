/*
 * Finds the first "tracking" entry in the settings data whose name matches, copies it into
 * definition and returns true. When there is no match, or the list cannot be read, it returns
 * false and leaves definition as it was passed. With duplicate names, the earliest entry wins.
 */
using System.Collections.Generic;

public static class GameSettingsDefinitionTrackingExtension
{
	public static bool GetRawplotItem(this GameSettingsDefinition settings, ref RawplotItem definition, string name)
	{
		List<RawplotItemDefinition> list = new List<RawplotItemDefinition>();
		bool result;
		if (!settings.data.Get<RawplotItemDefinition>("tracking", ref list))
		{
			result = false;
		}
		else
		{
			using (List<RawplotItemDefinition>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					RawplotItemDefinition current = enumerator.Current;
					if (current.name == name)
					{
						definition = current;
						return true;
					}
				}
			}
			result = false;
		}
		return result;
	}
}
