using System.Collections.Generic;

/// <summary>
/// A collection's sprites by texture id; a blank sprite is made on first use.
/// </summary>
public class GeekSpriteCollection
{
	private Dictionary<string, GeekSpriteData> sprites = new Dictionary<string, GeekSpriteData>();

	public GeekSpriteData GetSprite(string textureGUID)
	{
		if (!sprites.ContainsKey(textureGUID))
		{
			sprites[textureGUID] = new GeekSpriteData();
		}
		return sprites[textureGUID];
	}
}
