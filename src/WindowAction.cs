/*
 * Record of one window navigation step, added to history by default.
 */
using UnityEngine;

public class WindowAction
{
	public WindowActionType type;
	
	public string scene;
	
	public Window2 window;
	public Window2Params parameters;
	
	public bool isAddToHistory = true;
}
