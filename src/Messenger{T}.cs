using System;
using System.Collections.Generic;

// One parameter, no return type
static public class Messenger<T>
{
	/// <summary>
	/// The one table shared with the other Messenger variants, so a message type is tied to one
	/// delegate signature.
	/// </summary>
	private static Dictionary<GameMessageType, Delegate> eventTable = MessengerInternal.eventTable;

	public static void addListener(GameMessageType messageType, OnMessageDelegate<T> handler)
	{
		MessengerInternal.onAddListener(messageType, handler);
		eventTable[messageType] = (OnMessageDelegate<T>)eventTable[messageType] + handler;
	}

	public static void removeListener(GameMessageType messageType, OnMessageDelegate<T> handler)
	{
		if (eventTable.ContainsKey(messageType))
		{
			eventTable[messageType] = (OnMessageDelegate<T>)Delegate.Remove((OnMessageDelegate<T>)eventTable[messageType], handler);
			MessengerInternal.onRemoveListener(messageType);
		}
	}

	public static void postMessage(GameMessageType messageType, T arg1)
	{
		// A missing type or a delegate of another signature is ignored.
		Delegate del;
		if (eventTable.TryGetValue(messageType, out del))
		{
			OnMessageDelegate<T> cb = del as OnMessageDelegate<T>;
			if (cb != null)
			{
				cb(arg1);
			}
		}
	}
}
