using System.Collections.Generic;

/// <summary>
/// The sprite collections by id. Art is blank here, so a collection is made empty on first use.
/// </summary>
public static class GeekSpriteIndex
{
	private static Dictionary<string, GeekSpriteCollection> collections = new Dictionary<string, GeekSpriteCollection>();

	public static GeekSpriteCollection GetCollection(string collectionGUID)
	{
		if (!collections.ContainsKey(collectionGUID))
		{
			collections[collectionGUID] = new GeekSpriteCollection();
		}
		return collections[collectionGUID];
	}
}
