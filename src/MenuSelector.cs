/*
 * Gamepad navigation over a list of MenuSelectorPoints. Left and right pointer arrows mark the
 * current point, and they show or hide by switching between an active layer and an ignored one.
 * Update reads stick edges to step between active points and turns Submit and Cancel into
 * onSelectMenuItem events. A shared static list stacks menus: a new menu pauses those already
 * open, and disabling one resumes a menu below it. Nothing moves without a joystick, because
 * ChangePoint and Resume do nothing when none was found in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuSelector : MonoBehaviour
{
	public List<MenuSelectorPoint> points = new List<MenuSelectorPoint>();

	protected Vector2 direction = Vector2.zero;
	protected Vector2 newDirection = Vector2.zero;
	protected Vector2 shoulderDirection = Vector2.zero;
	protected Vector2 newShoulderDirection = Vector2.zero;

	protected DirectionChange shoulderDirectionChange;
	protected MenuSelectorPoint currentPoint;
	protected Queue<MenuSelectorPoint> pointHistory = new Queue<MenuSelectorPoint>();

	public GameObject leftPointer;
	public GameObject leftPointerArrow;
	public GameObject rightPointer;
	public GameObject rightPointerArrow;

	protected DirectionChange directionChange;
	protected int activeLayer = 12;
	protected float tweenDist = 0.8f;

	private int ignoreLayer = 17;

	[HideInInspector]
	public bool isEnabled;

	public delegate void SelectMenuItem(string itemId);

	public event SelectMenuItem onSelectMenuItem;

	public delegate void ChangeShoulderDirection(DirectionChange direction);

	public event ChangeShoulderDirection onChangeShoulderDirection;

	/// <summary>
	/// The static list is shared by all MenuSelectors. The last entry is the newest menu.
	/// </summary>
	private static List<MenuSelector> currentMenus = new List<MenuSelector>();

	protected float startTime;
	protected bool hasDoneDelayedStart;

	private int joystickLen;

	protected virtual void Awake()
	{
		Debug.Log ("MenuSelector["+gameObject.name+"].Awake");
		
		Input.ResetInputAxes();
		string[] joystickNames = Input.GetJoystickNames();
		joystickLen = joystickNames.Length;

		Debug.Log("---joystickNames.Length:"+joystickNames.Length);
		// Navigation starts enabled only when at least one joystick name is reported.
		if (joystickNames.Length >= 1)
			isEnabled = true;
		
		if (leftPointerArrow != null)
			leftPointerArrow.layer = ignoreLayer;
		if (rightPointerArrow != null)
			rightPointerArrow.layer = ignoreLayer;

		// A newly created menu takes over input by pausing every menu opened before it.
		foreach (MenuSelector menu in currentMenus) {
			menu.Pause();
		}

		currentMenus.Add(this);
	}

	/// <summary>
	/// Removes this menu from the stack, then resumes the topmost remaining menu whose name lacks
	/// "Dallenex".
	/// </summary>
	void OnDisable()
	{
		foreach (MenuSelector menu in currentMenus) {
			if (menu == this) {
				currentMenus.Remove(menu);
				// The loop stops right after Remove because changing the list would break the
				// running foreach.
				break;
			}
		}

		// Closing a "Dallenex" menu resumes nothing below it.
		if (name.Contains("Dallenex"))
			return;
		
		for (int n=currentMenus.Count-1; n>=0; n--) {
			if (!currentMenus[n].name.Contains("Dallenex")) {
				currentMenus[n].Resume();
				break;
			}
		}
	}

	public void Pause() {
		Pause(true);
	}

	public void Pause(bool isHide) {
		// Pause(false) stops input but leaves the arrows visible.
		isEnabled = false;

		if (leftPointerArrow != null && isHide)
			leftPointerArrow.layer = ignoreLayer;
		
		if (rightPointerArrow != null && isHide)
			rightPointerArrow.layer = ignoreLayer;
	}

	public void Resume() {
		if (joystickLen > 0) {
			isEnabled = true;
			// The first active point is picked when none is current. The arrows then reappear
			// according to that point's type.
			if (currentPoint == null && points.Count > 0) {
				for (int n=0; n<points.Count; n++) {
					if (points[n].IsActive()) {
						ChangePoint(points[n]);
						break;
					}
				}
			}
			
			if (currentPoint == null)
				return;
			
			if (leftPointerArrow != null) {
				if (currentPoint.type == MenuSelectorPointType.LEFT || currentPoint.type == MenuSelectorPointType.BOTH) {
					leftPointerArrow.layer = activeLayer;
				}
			}
			
			if (rightPointerArrow != null) {
				if (currentPoint.type == MenuSelectorPointType.RIGHT || currentPoint.type == MenuSelectorPointType.BOTH) {
					rightPointerArrow.layer = activeLayer;
				}
			}
		}
	}

	void Start()
	{
		startTime = Time.realtimeSinceStartup;
	}

	protected virtual void DoDelayedStart() {
		Debug.Log ("MenuSelector("+this+").DoDelayedStart - isEnabled:"+isEnabled+", points.Count:"+points.Count);
		if (isEnabled && points.Count > 0) {
			for (int n=0; n<points.Count; n++) {
				if (points[n].IsActive()) {
					ChangePoint(points[n]);
					break;
				}
			}
		}

		hasDoneDelayedStart = true;
	}

	public void AddPoint(MenuSelectorPoint newPoint)
	{
		points.Add(newPoint);
	}

	//Update is called once per frame
	protected void Update()
	{
		if (!hasDoneDelayedStart) {
			float time = Time.realtimeSinceStartup;
			// The first point is chosen 0.2 seconds of real time after Start. Real time keeps this
			// working while timeScale is zero.
			if (time-startTime > 0.2f)
				DoDelayedStart();
		}

		if (isEnabled && currentPoint != null) {
			// The gamepad's stick moves between the active points; its buttons select or go back.
			direction = new Vector2(CustomInputManager.GetHorizontal(), CustomInputManager.GetVertical());
			UpdateDirection();
			if (directionChange != DirectionChange.NONE) {
				// Right or down steps forward and left or up steps back. directionChange is reset
				// only after ChangePoint, so Unhighlight and Highlight still receive the
				// direction.
				ChangePoint(NextPoint(directionChange == DirectionChange.RIGHT || directionChange == DirectionChange.DOWN ? 1 : -1));
				directionChange = DirectionChange.NONE;
			}
			if (CustomInputManager.GetButtonDown("Submit"))
				SelectPoint();
			else if (CustomInputManager.GetButtonDown("Cancel"))
				GoBack();
		}
	}

	private MenuSelectorPoint NextPoint(int step) {
		int index = points.IndexOf(currentPoint);
		for (int n = 1; n <= points.Count; n++) {
			// The wrap covers negative steps: with 4 points at index 0 and a step of -1, offset 1
			// gives (0-1+4)%4 = 3 and offset 2 gives (0-2+8)%4 = 2. It tries up to Count points,
			// and null means none is active.
			MenuSelectorPoint point = points[(index + step * n + points.Count * n) % points.Count];
			if (point.IsActive())
				return point;
		}
		return null;
	}

	protected virtual void UpdateDirection() {
		if (isEnabled) {
			// An event fires only when an axis value changes to non-zero, so holding the stick
			// gives a single step. An x change takes precedence over a y change in the same frame.
			if (direction.x != newDirection.x) {
				newDirection.x = direction.x;
				if (direction.x != 0)
					directionChange = direction.x > 0 ? DirectionChange.RIGHT : DirectionChange.LEFT;
			} else if (direction.y != newDirection.y) {
				newDirection.y = direction.y;
				if (direction.y != 0)
					directionChange = direction.y > 0 ? DirectionChange.UP : DirectionChange.DOWN;
			}
			
			if (shoulderDirection.x != newShoulderDirection.x) {
				newShoulderDirection.x = shoulderDirection.x;
				if (shoulderDirection.x != 0) {
					shoulderDirectionChange = newShoulderDirection.x > 0 ? DirectionChange.RIGHT : DirectionChange.LEFT;
					if (onChangeShoulderDirection != null)
						onChangeShoulderDirection(shoulderDirectionChange);
					// The shoulder change is reported through the event and cleared at once, so it
					// is never stored.
					shoulderDirectionChange = DirectionChange.NONE;
				}
			}
		}
	}

	public virtual void ChangePoint(string pointId) {
		ChangePoint(GetPointById(pointId));
	}

	public virtual void ChangePoint(MenuSelectorPoint newPoint) {
		Debug.Log ("MenuSelector["+gameObject.name+"].ChangePoint - newPoint:"+(newPoint != null ? newPoint.id : "null"));
		// Without a joystick no point is ever selected, so currentPoint stays null.
		if (joystickLen <= 0)
			return;

		if (newPoint != null) {
			if (currentPoint != null) {
				if (currentPoint.coreObj != null)
					currentPoint.coreObj.SendMessage("Unhighlight", directionChange, SendMessageOptions.DontRequireReceiver);
			}
			
			currentPoint = newPoint;
			
			// Moving the selector under the point's parent makes it follow that part of the menu.
			if (newPoint.parent != null)
				gameObject.transform.parent = newPoint.parent;

			if (leftPointerArrow != null)
				leftPointerArrow.layer = ignoreLayer;
			if (rightPointerArrow != null)
				rightPointerArrow.layer = ignoreLayer;
			
			if (currentPoint.type == MenuSelectorPointType.LEFT || currentPoint.type == MenuSelectorPointType.BOTH) {
				leftPointerArrow.layer = activeLayer;
				// Only x and y are copied from the anchor, so the pointer keeps its own depth.
				Vector3 pos = leftPointer.transform.position;
				pos.x = currentPoint.leftPos.position.x;
				pos.y = currentPoint.leftPos.position.y;
				leftPointer.transform.position = pos;
			}
			
			if (currentPoint.type == MenuSelectorPointType.RIGHT || currentPoint.type == MenuSelectorPointType.BOTH) {
				rightPointerArrow.layer = activeLayer;
				Vector3 pos = rightPointer.transform.position;
				pos.x = currentPoint.rightPos.position.x;
				pos.y = currentPoint.rightPos.position.y;
				rightPointer.transform.position = pos;
			}

			pointHistory.Enqueue(newPoint);

			if (currentPoint.coreObj != null)
				currentPoint.coreObj.SendMessage("Highlight", directionChange, SendMessageOptions.DontRequireReceiver);
		}
	}

	protected void GoBack() {
		if (onSelectMenuItem != null)
			onSelectMenuItem("Back");
	}

	protected virtual void SelectPoint() {
		if (onSelectMenuItem != null)
			onSelectMenuItem(currentPoint == null ? "Default" : currentPoint.id);
	}

	protected MenuSelectorPoint GetPointById(string id) {
		foreach (MenuSelectorPoint point in points) {
			if (point.id == id)
				return point;
		}
		return null;
	}
}
