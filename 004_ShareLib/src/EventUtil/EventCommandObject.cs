/*
 * Caches, once per command type, that type's Type object and its hash code in static fields, which
 * the instance properties return through IEventCommandObject.
 */
namespace ShareLib.EventUtil
{
    using System;

    internal class EventCommandObject<EVENT_COMMAND_TYPE> : IEventCommandObject where EVENT_COMMAND_TYPE : class
    {
        internal static readonly Type eventType = typeof(EVENT_COMMAND_TYPE);
        internal static readonly int eventTypeHash = typeof(EVENT_COMMAND_TYPE).GetHashCode();

        public Type EventType
        {
            get { return eventType; }
        }
        public int EventTypeHash
        {
            get { return eventTypeHash; }
        }
    }
}
