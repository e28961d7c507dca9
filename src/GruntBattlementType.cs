/// <summary>
/// Two kinds of grunt battlement, listed as RIFLE and GRENADE.
/// </summary>
public enum GruntBattlementType
{
	RIFLE,
	GRENADE
}
