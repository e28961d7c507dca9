using UnityEngine;

/// <summary>
/// Stretches its GeekSprite to width by height, as a nine-slice keeps its corners and stretches
/// the rest.
/// </summary>
[RequireComponent(typeof(GeekSprite))]
public class GeekSprite9Slice : MonoBehaviour
{
	public float width = 1f;
	public float height = 1f;

	/// <summary>
	/// Sizes the sprite again and re-applies its colours.
	/// </summary>
	public void Rescale()
	{
		GeekSprite sprite = GetComponent<GeekSprite>();
		sprite.config.scaleX = width / (sprite.quad.width * sprite.config.scale * sprite.config.tilesX);
		sprite.config.scaleY = height / (sprite.quad.height * sprite.config.scale * sprite.config.tilesY);
		sprite.UpdateColors();
	}
}
