/*
 * Keeps one delegate entry per message type. onAddListener creates a null entry on first use, and
 * onRemoveListener removes the key once its delegate is null.
 */
using System;
using System.Collections.Generic;



static class MessengerInternal
{
    public static Dictionary<GameMessageType, Delegate> eventTable = new Dictionary<GameMessageType, Delegate>();	
	
	public static void onAddListener(GameMessageType messageType, Delegate listenerBeingAdded)
        {
                    if (!eventTable.ContainsKey(messageType))
                    {
                        eventTable.Add(messageType, null);
                    }
        }

        public static void onRemoveListener(GameMessageType messageType)
        {
                    // The indexer throws KeyNotFoundException if the type has no entry, so this
                    // needs a prior onAddListener call for the same type.
                    if (eventTable[messageType] == null)
                    {
                        eventTable.Remove(messageType);
                    }
        }
}
