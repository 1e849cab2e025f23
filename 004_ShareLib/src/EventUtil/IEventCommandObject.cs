/*
 * Gives an event command's Type and an int hash of that type.
 */
using System;

namespace ShareLib.EventUtil
{
    interface IEventCommandObject
    {
        Type EventType { get; }
        int EventTypeHash { get; }
    }
}
