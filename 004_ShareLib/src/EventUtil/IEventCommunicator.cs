/*
 * Separates sending event commands from registering handlers for them, each command type being a
 * class that is also an EVENT_COMMAND_CATEGORY_TYPE.
 */
using System;

namespace ShareLib.EventUtil
{
    public interface IEventCommunicator<EVENT_COMMAND_CATEGORY_TYPE>
    {
        bool ExecuteCommand<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE;
    }

    public interface IEventCommunicatorRegister<EVENT_COMMAND_CATEGORY_TYPE>
    {
        /// <summary>
        /// Handlers are registered and removed per command type as an Action of that type, and each
        /// call reports a bool result.
        /// </summary>
        bool Regist<EVENT_COMMAND_TYPE>(Action<EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE;
        bool UnRegist<EVENT_COMMAND_TYPE>(Action<EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE;
    }
}
