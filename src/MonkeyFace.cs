/*
 * Drives a cartoon face built from two eye components and one mouth component, each switched by an
 * integer id, and mirrors every eye or mouth change onto copyFace when one is set. Expressions can
 * be set directly, or queued and later dequeued one at a time. Idle animation runs as a chain of
 * Invoke timers: DoIdleFace picks a blink or a sideways look, each of which schedules the next
 * step. CancelIdleLooks stops every pending timer in that chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonkeyFaceExpression {
	public EyeType leftEye;
	public EyeType rightEye;
	public MouthType mouth;

	/// <summary>
	/// Uses the same eye type for both eyes.
	/// </summary>
	public MonkeyFaceExpression(EyeType eyes, MouthType mouth) : this(eyes, eyes, mouth) {
		
	}

	public MonkeyFaceExpression(EyeType leftEye, EyeType rightEye, MouthType mouth) {
		this.leftEye = leftEye;
		this.rightEye = rightEye;
		this.mouth = mouth;
	}
}
public class MonkeyFace : MonoBehaviour
{
	public MonkeyFaceComponent leftEye;
	public MonkeyFaceComponent rightEye;
	public MonkeyFaceComponent mouth;
	/// <summary>
	/// Optional second face that receives the same eye and mouth updates.
	/// </summary>
	public MonkeyFace copyFace;
	public int tempOffsetX;

	[HideInInspector]
	public Queue<MonkeyFaceExpression> expressionQueue = new Queue<MonkeyFaceExpression>();

	/// <summary>
	/// Component ids saved by Blink so that UndoBlink can restore the eyes it closed.
	/// </summary>
	private int prevLeftEyeType;
	private int prevRightEyeType;
	/// <summary>
	/// Counts tongue frames in a raspberry; once it passes 20 it resets to zero and the face moves
	/// on.
	/// </summary>
	private int raspberryCount = 0;

	/// <summary>
	/// Checked by DoIdleFace before doing anything; ResetLook turns it back on.
	/// </summary>
	private bool isIdleEnabled = true;
	private bool isDefaultEyes = true;
	private bool isDefaultMouth = true;

	/// <summary>
	/// Editor context-menu action that re-inits the components the same way Awake does before
	/// setting the expression.
	/// </summary>
	[ContextMenu("AngryFace")]
	void ShowAngryFace() {
		leftEye.Init(-0.25f);
		rightEye.Init(-0.25f);
		mouth.Init(0f);
		ChangeExpression(EyeType.ANGRY_THIN, MouthType.FEAR);
	}

	void Awake() {
		leftEye.Init(-0.25f);
		rightEye.Init(-0.25f);
		mouth.Init(0f);
		ChangeExpression(EyeType.NORMAL, MouthType.DEFAULT);
	}

	public void DisableIdle() {
		isIdleEnabled = false;
	}

	public void EnableIdle() {
		isIdleEnabled = true;
	}

	public void SetDefaultEyes(bool isDefaultEyes) {
		this.isDefaultEyes = isDefaultEyes;
		ToggleEyes(isDefaultEyes);
	}

	public void SetDefaultMouth(bool isDefaultMouth) {
		this.isDefaultMouth = isDefaultMouth;
		ToggleMouth(isDefaultMouth);
	}

	public void ToggleEyes(bool isVisible) {
		leftEye.target.SetActive(isVisible);
		rightEye.target.SetActive(isVisible);
	}

	public void ToggleLeftEye(bool isVisible) {
		leftEye.target.SetActive(isVisible);
	}

	public void ToggleRightEye(bool isVisible) {
		rightEye.target.SetActive(isVisible);
	}

	public void ToggleMouth(bool isVisible) {
		mouth.target.SetActive(isVisible);
	}

	public void Hide() {
		ToggleEyes(false);
		ToggleMouth(false);
	}

	/// <summary>
	/// Restores visibility from the default flags, so parts turned off through SetDefaultEyes or
	/// SetDefaultMouth stay hidden.
	/// </summary>
	public void Show() {
		ToggleEyes(isDefaultEyes);
		ToggleMouth(isDefaultMouth);
	}

	/// <summary>
	/// Clears the current queue, then adopts the caller's queue object, so later dequeues consume
	/// the caller's queue; passing the face's own expressionQueue empties it.
	/// </summary>
	public void QueueExpressions(Queue<MonkeyFaceExpression> expressions) {
		expressionQueue.Clear();
		expressionQueue = expressions;
	}

	/// <summary>
	/// Replaces any queued expressions with a single one.
	/// </summary>
	public void QueueExpression(EyeType eyes, MouthType mouth) {
		expressionQueue.Clear();
		expressionQueue.Enqueue(new MonkeyFaceExpression(eyes, mouth));
	}

	public void ShowQueuedExpression() {
		ShowQueuedExpression(true);
	}
	
	/// <summary>
	/// Dequeues and shows one expression if any are queued; with an empty queue nothing changes,
	/// whatever isReset is.
	/// </summary>
	public void ShowQueuedExpression(bool isReset) {
		if (expressionQueue.Count > 0) {
			MonkeyFaceExpression curExpression = expressionQueue.Dequeue();
			ChangeLeftEye(curExpression.leftEye);
			ChangeRightEye(curExpression.rightEye);
			ChangeMouth(curExpression.mouth);
		}
		else if (isReset) {
		}
	}
	
	
	/// <summary>
	/// Cancels pending idle timers first so that a scheduled blink or look cannot overwrite the new
	/// expression.
	/// </summary>
	public void ChangeExpression(MonkeyFaceExpression nextExpression) {
		CancelIdleLooks();
		ChangeLeftEye(nextExpression.leftEye);
		ChangeRightEye(nextExpression.rightEye);
		ChangeMouth(nextExpression.mouth);
	}

	public void ChangeExpression(EyeType eyes, MouthType mouth) {
		CancelIdleLooks();

		ChangeEyes(eyes);
		ChangeMouth(mouth);
	}

	public void ChangeEyes(EyeType eyesId) {
		ChangeLeftEye(eyesId);
		ChangeRightEye(eyesId);
	}

	public void ChangeLeftEye(EyeType eyesId) {
		leftEye.Update((int)eyesId);
		if (copyFace != null) {
			copyFace.leftEye.Update((int)eyesId);
		}
	}

	public void ChangeRightEye(EyeType eyesId) {
		rightEye.Update((int)eyesId);
		if (copyFace != null) {
			copyFace.rightEye.Update((int)eyesId);
		}
	}

	public void ChangeMouth(MouthType mouthId) {
		mouth.Update((int)mouthId);
		if (copyFace != null) {
			copyFace.mouth.Update((int)mouthId);
		}
	}

	public void DoIdleLooks() {
		DoIdleLooks(1f, 2f);
	}

	/// <summary>
	/// Cancels any running chain before scheduling DoIdleFace after a random delay between minTime
	/// and maxTime, so repeated calls do not stack DoIdleFace timers.
	/// </summary>
	public void DoIdleLooks(float minTime, float maxTime) {
		CancelIdleLooks();
		Invoke("DoIdleFace", Random.Range(minTime, maxTime));

	}
	void DoIdleFace() {
		if (isIdleEnabled) {
			// The integer range yields 0 to 5, so values 0, 1 and 2 blink and values 3, 4 and 5
			// look sideways.
			int randomIndex = Random.Range(0, 6);

			float r = Random.Range(0f,1f);
			// Half the time a look is followed by another idle face instead of ResetLook.
			string returnMethod = "ResetLook";
			if (r < 0.5f) {
				returnMethod = "DoIdleFace";
			}


			if (randomIndex <= 2) {
				Blink();
			}
			else if (randomIndex <= 6) {
				float r1 = Random.Range(0f, 1f);
				if (r1 <= 0.5f) {
					ChangeEyes(EyeType.LOOK_LEFT);
				}
				else {
					ChangeEyes(EyeType.LOOK_RIGHT);
				}

				if (Random.Range(0f, 1f) < 0.5f) {
					ChangeMouth(MouthType.OH);
				}
				else {
					ChangeMouth(MouthType.WRY);
				}

				// Only the look branch uses returnMethod; a blink re-arms DoIdleFace itself
				// through UndoBlink.
				Invoke(returnMethod, Random.Range(1.5f, 3f));
			}
			else {
				BlowRaspberry();
			}
		}
	}

	public void BlowRaspberry() {
		ChangeEyes(EyeType.SCRUNCH);
		BlowRaspberry1();
	}
	/// <summary>
	/// Alternates TONGUE1 and TONGUE2 every 0.05 seconds through two methods that invoke each
	/// other. The count goes 1 to 20 with a tongue frame each time, and the 21st call resets it and
	/// shows the next queued expression, or calls ResetLook when the queue is empty.
	/// </summary>
	public void BlowRaspberry1() {
		raspberryCount++;
		if (raspberryCount > 20) {
			raspberryCount = 0;
			if (expressionQueue.Count > 0) {
				ShowQueuedExpression();
			}
			else {
				ResetLook();
			}
			
		}
		else {
			ChangeMouth(MouthType.TONGUE1);
			Invoke("BlowRaspberry2", 0.05f);
		}
	}
	public void BlowRaspberry2() {
		ChangeMouth(MouthType.TONGUE2);
		Invoke("BlowRaspberry1", 0.05f);
	}

	/// <summary>
	/// Re-enables idle and schedules the next DoIdleFace, then picks one of two neutral faces at
	/// random from 0 or 1.
	/// </summary>
	public void ResetLook() {
		isIdleEnabled = true;
		DoIdleLooks();
		
		int randomIndex = Random.Range(0, 2);

		if (randomIndex == 0) {
			ChangeEyes(EyeType.NORMAL);
			ChangeMouth(MouthType.FEAR);
		}
		else {
			ChangeEyes(EyeType.CONFUSED);
			ChangeMouth(MouthType.DEFAULT);
		}
	}

	/// <summary>
	/// Cancels every method name the idle chain schedules, so no pending blink, look, raspberry or
	/// reset fires afterwards.
	/// </summary>
	public void CancelIdleLooks() {
		CancelInvoke("CancelIdleLooks");
		CancelInvoke("ResetLook");
		CancelInvoke("DoIdleFace");
		CancelInvoke("UndoBlink");
		CancelInvoke("BlowRaspberry1");
		CancelInvoke("BlowRaspberry2");
	}

	/// <summary>
	/// Saves the current eye ids before closing them so that UndoBlink, 0.1 seconds later, can
	/// restore them.
	/// </summary>
	void Blink() {
		prevLeftEyeType = leftEye.curComponentId;
		prevRightEyeType = rightEye.curComponentId;
		ChangeEyes(EyeType.CLOSED);
		Invoke("UndoBlink", 0.1f);
	}
	/// <summary>
	/// Restores the saved ids directly and mirrors them to copyFace by hand, then re-arms
	/// DoIdleFace to keep the idle chain going.
	/// </summary>
	void UndoBlink() {
		leftEye.Update(prevLeftEyeType);
		if (copyFace != null) {
			copyFace.leftEye.Update(prevLeftEyeType);
		}

		rightEye.Update(prevRightEyeType);
		if (copyFace != null) {
			copyFace.rightEye.Update(prevRightEyeType);
		}

		Invoke("DoIdleFace", Random.Range(1.5f, 3f));
	}
}
