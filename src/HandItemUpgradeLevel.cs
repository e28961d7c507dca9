/// <summary>
/// An UpgradeLevel that also carries a float power value.
/// </summary>
public class HandItemUpgradeLevel : UpgradeLevel
{
	public float power;
}
