using UnityEngine;

/// <summary>
/// The game's sprite quad. Art is blank here: it keeps its size, and there is no mesh to recolour.
/// </summary>
public class GeekSprite : MonoBehaviour
{
	public SpriteConfigData config = new SpriteConfigData();

	[HideInInspector]
	public QuadData quad = new QuadData();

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
		quad = reference.data;
	}

	public void UpdateColors()
	{
	}
}
