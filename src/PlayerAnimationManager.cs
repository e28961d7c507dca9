using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the runner's animations on this object's Animation: random idles until a run starts, and
/// one-shots, after which the queued face shows and, unless told not to, an idle follows.
/// </summary>
public class PlayerAnimationManager : MonoBehaviour
{
	public MonkeyFace face;
	public AnimationClip[] idleAnims;

	[HideInInspector]
	public bool isReturnToIdle = true;

	[HideInInspector]
	public MonkeyFaceExpression postAnimExpression;

	private bool isIdle = true;

	void Start()
	{
		PlayIdle();
	}
	
	void Update()
	{
	}

	public void DisableIdles()
	{
		isIdle = false;
	}

	public void PlayAnim(string anim)
	{
		animation.Play(anim);
		StopCoroutine("EndAnim");
		StartCoroutine("EndAnim", animation[anim].length);
	}

	public void PlayLoop(string anim)
	{
		StopCoroutine("EndAnim");
		animation.Play(anim);
	}

	private IEnumerator EndAnim(float length)
	{
		yield return new WaitForSeconds(length);
		if (postAnimExpression != null)
		{
			face.ChangeExpression(postAnimExpression);
			postAnimExpression = null;
		}
		if (isReturnToIdle && isIdle)
		{
			PlayIdle();
		}
	}

	private void PlayIdle()
	{
		PlayAnim(idleAnims[Random.Range(0, idleAnims.Length)].name);
	}
}
