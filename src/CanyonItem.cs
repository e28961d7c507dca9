using UnityEngine;

/// <summary>
/// Marks an enemy or obstacle prefab that CanyonManager places on a section.
/// </summary>
public class CanyonItem : MonoBehaviour
{
}
