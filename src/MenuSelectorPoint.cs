/*
 * Serializable navigation target holding an id, a pointer type, left and right anchors and an
 * object to highlight.
 */
using UnityEngine;

[System.Serializable]
public class MenuSelectorPoint
{
	public string id;
	public MenuSelectorPointType type;
	public Transform parent;
	public Transform leftPos;
	public Transform rightPos;
	public GameObject coreObj;

	public MenuSelectorPoint()
	{
	}

	public bool IsActive() {
		// A point counts as active when any anchor it has is active in the hierarchy. With neither
		// anchor, coreObj decides, and with nothing set it is inactive.
		if (leftPos == null) {
			if (rightPos != null)
				return rightPos.gameObject.activeInHierarchy;
			else if (coreObj != null)
				return coreObj.activeInHierarchy;
		} else if (rightPos == null) {
			if (leftPos != null)
				return leftPos.gameObject.activeInHierarchy;
			else if (coreObj != null)
				return coreObj.activeInHierarchy;
		} else {
			return leftPos.gameObject.activeInHierarchy || rightPos.gameObject.activeInHierarchy;
		}
		return false;
	}
}
