/*
 * Self-typed base for event commands. Each closed generic type computes its Type and Type hash
 * once, in its own static fields, and the communicators use that hash as the dictionary key for
 * the command.
 */
using System;
using UnityEngine;

namespace OwlLibForUnity.EventUtil
{
    public class EventCommandObject<EVENT_COMMAND_TYPE> : IEventCommandObject where EVENT_COMMAND_TYPE : class
    {
        internal readonly static Type eventType = typeof(EVENT_COMMAND_TYPE);
        internal readonly static int eventTypeHash = typeof(EVENT_COMMAND_TYPE).GetHashCode();

        public EventCommandObject()
        {

        }

        public Type EventType { get { return eventType; } }

        public int EventTypeHash { get { return eventTypeHash; } }
    }
}
