using UnityEngine;

/// <summary>
/// The base of the overlay's views, each a prefab named after its type.
/// </summary>
public class BaseDallenexView : MonoBehaviour, IDallenexOverlayView
{
}
