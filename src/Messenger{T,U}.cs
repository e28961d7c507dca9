/*
 * Two-argument form of the message table shared through MessengerInternal.eventTable; each message
 * type holds one combined OnMessageDelegate<T, U>.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Two parameters, no return type
static public class Messenger<T, U>
{
	private static Dictionary<GameMessageType, Delegate> eventTable = MessengerInternal.eventTable;
	
	public static void addListener (GameMessageType messageType, OnMessageDelegate<T, U> handler)
	{
		MessengerInternal.onAddListener (messageType, handler);
		// The key must already be present, because the Dictionary indexer throws on a missing key.
		// A null entry combined with handler yields just handler.
		eventTable [messageType] = (OnMessageDelegate<T, U>) eventTable [messageType] + handler;
	}
		
	public static void removeListener (GameMessageType messageType, OnMessageDelegate<T, U> handler)
	{
		if (eventTable.ContainsKey (messageType)) {

			eventTable[messageType] = (OnMessageDelegate<T, U>)Delegate.Remove((OnMessageDelegate<T, U>)eventTable[messageType], handler);
			MessengerInternal.onRemoveListener(messageType);
		}
	}

	public static void postMessage (GameMessageType messageType, T arg1, U arg2)
	{

		Delegate del;
		if (Messenger<T, U>.eventTable.TryGetValue (messageType, out del))
		{
			// The as cast gives null when there are no listeners or the entry has another
			// signature, so such posts do nothing.
			OnMessageDelegate<T, U> cb = del as OnMessageDelegate<T, U>;
			
			if (cb != null)
			{
				cb(arg1, arg2);
			}
		}
	}

}//Messenger
