/*
 * Describes an event command by its Type and an integer type hash.
 */
using System;

namespace OwlLibForUnity.EventUtil
{
    public interface IEventCommandObject
    {
        Type EventType { get; }
        int EventTypeHash { get; }
    }
}
