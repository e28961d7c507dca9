/*
 * Base window that WindowManager2 moves through an opening, open, closing and closed lifecycle.
 * Awake registers the window with the current manager and parks mainUI at z -100. Open runs the
 * overridable ProcessOpen, whose default finishes at once through OnOpenComplete; that enables the
 * window, turns on its camera and brings mainUI to z 0. Close disables the window, runs
 * ProcessClose and ends by destroying the GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Window2 : MonoBehaviour
{
	[HideInInspector]
	public WindowState state;

	protected WindowManager2 parentManager;

	[HideInInspector]
	public bool hasStarted;

	private List<GameObject> objs;

	public Camera uiCamera;

	public GameObject mainUI;

	protected virtual void Awake()
	{
		if (mainUI != null)
		{
			Vector3 localPosition = mainUI.transform.localPosition;
			localPosition.z = -100f;
			mainUI.transform.localPosition = localPosition;
		}
		if (WindowManager2.currentManager != null)
		{
			parentManager = WindowManager2.currentManager;
			parentManager.SetWindow(this);
		}
		objs = new List<GameObject>();
	}

	protected virtual void Start()
	{
		hasStarted = true;
	}

	protected virtual void Enable()
	{
	}

	protected virtual void Disable()
	{
	}

	private void OnDestroy()
	{
		// Close also calls Disable before the GameObject is destroyed, so an override may run
		// twice and must handle that.
		Disable();
	}

	private void GetGameObjectsInChildren(ref List<GameObject> objs, GameObject obj)
	{
		foreach (Transform item in obj.transform)
		{
			// Only descends through UI-layer children, so a child on another layer hides its whole
			// subtree.
			if (item.gameObject.layer == LayerMask.NameToLayer("UI"))
			{
				objs.Add(item.gameObject);
				GetGameObjectsInChildren(ref objs, item.gameObject);
			}
		}
	}

	public IEnumerator Open(Window2Params parameters)
	{
		state = WindowState.OPENING;
		yield return StartCoroutine(ProcessOpen(parameters));
	}

	protected virtual IEnumerator ProcessOpen(Window2Params parameters)
	{
		// Overrides that animate must call OnOpenComplete when they finish, or the state stays
		// OPENING.
		OnOpenComplete();
		yield break;
	}

	public virtual void OnOpenComplete()
	{
		state = WindowState.OPEN;
		Enable();
		uiCamera.enabled = true;
		if (mainUI != null)
		{
			Vector3 localPosition = mainUI.transform.localPosition;
			localPosition.z = 0f;
			mainUI.transform.localPosition = localPosition;
		}
	}

	protected void CloseSelf()
	{
		parentManager.CloseWindow(this);
	}

	public IEnumerator Close()
	{
		state = WindowState.CLOSING;
		Disable();
		yield return StartCoroutine(ProcessClose());
	}

	protected virtual IEnumerator ProcessClose()
	{
		OnCloseComplete();
		yield break;
	}

	public void OnCloseComplete()
	{
		state = WindowState.CLOSED;
		if (base.gameObject != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
