using UnityEngine;

/// <summary>
/// Both callbacks are empty, so this component currently has no effect.
/// </summary>
public class PlayerAnimationManager : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update()
	{
	}
}
