using UnityEngine;

/// <summary>
/// The game's sprite quad. Art is blank here: it keeps the sprite it shows, its size, and the
/// corner colours its mesh carries since the last UpdateColors.
/// </summary>
public class GeekSprite : MonoBehaviour
{
	public SpriteConfigData config = new SpriteConfigData();

	public GeekSpriteReference sprite;

	[HideInInspector]
	public QuadData quad = new QuadData();

	[HideInInspector]
	public Color[] meshColors;

	/// <summary>
	/// The quad's width and height in local units: the sprite's size times the config's scales
	/// and tiles.
	/// </summary>
	public Vector3 size
	{
		get
		{
			return new Vector3(quad.width * config.scale * config.scaleX * config.tilesX, quad.height * config.scale * config.scaleY * config.tilesY, 0f);
		}
	}

	public void SwapSprite(GeekSpriteReference reference)
	{
		sprite = reference;
		quad = reference.data;
	}

	public void UpdateColors()
	{
		meshColors = (Color[])config.colors.Clone();
	}
}
