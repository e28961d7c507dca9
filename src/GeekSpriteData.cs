/// <summary>
/// One sprite of a collection: the quad it is drawn on.
/// </summary>
public class GeekSpriteData
{
	public QuadData data = new QuadData();
}
