using System.Collections.Generic;

/// <summary>
/// The criteria types settings can name in "__type", each with the factory that makes it.
/// </summary>
public static class Criteria
{
	public static Dictionary<string, JSONWrapper.GetDefaultEntity> factories = new Dictionary<string, JSONWrapper.GetDefaultEntity>();

	public static void AddCriteria(string typeName, JSONWrapper.GetDefaultEntity factory)
	{
		// Registering the same name again replaces the earlier factory.
		factories[typeName] = factory;
	}
}
