using UnityEngine;

/// <summary>
/// The gear menu's note on tokens, shown once any item is fully upgraded.
/// </summary>
public class TokensInfo : MonoBehaviour
{
}
