using System;
using System.Collections.Generic;

// No parameters, no return type
static public class Messenger
{
	/// <summary>
	/// The one table shared with the other Messenger variants, so a message type is tied to one
	/// delegate signature.
	/// </summary>
	private static Dictionary<GameMessageType, Delegate> eventTable = MessengerInternal.eventTable;

	public static void addListener(GameMessageType messageType, OnMessageDelegate handler)
	{
		MessengerInternal.onAddListener(messageType, handler);
		eventTable[messageType] = (OnMessageDelegate)eventTable[messageType] + handler;
	}

	public static void removeListener(GameMessageType messageType, OnMessageDelegate handler)
	{
		if (eventTable.ContainsKey(messageType))
		{
			eventTable[messageType] = (OnMessageDelegate)Delegate.Remove((OnMessageDelegate)eventTable[messageType], handler);
			MessengerInternal.onRemoveListener(messageType);
		}
	}

	public static void postMessage(GameMessageType messageType)
	{
		// A missing type or a delegate of another signature is ignored.
		Delegate del;
		if (eventTable.TryGetValue(messageType, out del))
		{
			OnMessageDelegate cb = del as OnMessageDelegate;
			if (cb != null)
			{
				cb();
			}
		}
	}
}
