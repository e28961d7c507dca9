/// <summary>
/// NONE comes first, so an impact that sets no source makes no pulsar hit sound.
/// </summary>
public enum CharacterImpactSource
{
	NONE,
	PULSAR_BLUE
}
