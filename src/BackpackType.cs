public enum BackpackType
{
	JETPACK,
	AUTO_TURRET
}
