using UnityEngine;

/// <summary>
/// Base of what the runner picks up by running into it (tag "Collectable").
/// </summary>
public class Collectable : MonoBehaviour
{
	public virtual void Collect()
	{
	}
}
