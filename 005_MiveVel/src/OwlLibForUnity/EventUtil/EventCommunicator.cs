/*
 * Synchronous publish/subscribe hub keyed by command type. Regist adds a handler to a per-type
 * multicast delegate, and ExecuteCommand calls every handler for that type at once on the caller's
 * thread. Keys come from the generic argument's static type hash, not from the runtime object. An
 * entry is created on first registration and stays after its handlers are removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OwlLibForUnity.EventUtil
{
    public class EventCommunicator : IEventCommunicator
    {
        /// <summary>
        /// Values are held through the non-generic interface and cast back with as for the generic
        /// calls.
        /// </summary>
        Dictionary<int, IActionExcuter> eventActionDictionary;

        public EventCommunicator()
        {
            eventActionDictionary = new Dictionary<int, IActionExcuter>();
        }

        /// <summary>
        /// Always returns true; the same delegate registered twice is called twice per command.
        /// </summary>
        public bool Regist<EVENT_COMMAND_TYPE>(Action<EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
        {
            int commandTypeHash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            IActionExcuter actionExcuter = null;
            ActionExcuter<EVENT_COMMAND_TYPE> excuterT = null;

            if (eventActionDictionary.TryGetValue(commandTypeHash, out actionExcuter))
            {
                excuterT = actionExcuter as ActionExcuter<EVENT_COMMAND_TYPE>;
            }
            else
            {
                excuterT = new ActionExcuter<EVENT_COMMAND_TYPE>();
                eventActionDictionary.Add(commandTypeHash, excuterT);
                actionExcuter = excuterT;
            }

            excuterT.Regist(action);

            return true;
        }

        /// <summary>
        /// False only when the type was never registered; removing a delegate that isn't attached
        /// still returns true and changes nothing.
        /// </summary>
        public bool UnRegist<EVENT_COMMAND_TYPE>(Action<EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
        {
            int commandTypeHash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            // 해당 커맨드가 등록되어 있는지 체크
            IActionExcuter actionExcuter = null;
            if (eventActionDictionary.TryGetValue(commandTypeHash, out actionExcuter) == false)
            {
                return false;
            }

            ActionExcuter<EVENT_COMMAND_TYPE> excuterT = actionExcuter as ActionExcuter<EVENT_COMMAND_TYPE>;

            excuterT.UnRegist(action);

            return true;
        }

        /// <summary>
        /// Drops every handler for the type but keeps the entry, so a later Regist reuses the same
        /// executor.
        /// </summary>
        public bool UnRegistAll<EVENT_COMMAND_TYPE>() where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
        {
            int commandTypeHash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            // 해당 커맨드가 등록되어 있는지 체크
            IActionExcuter actionExcuter = null;
            if (eventActionDictionary.TryGetValue(commandTypeHash, out actionExcuter) == false)
            {
                return false;
            }

            return actionExcuter.UnRegistAll();
        }

        /// <summary>
        /// False when no handler ran, either because the type has no entry or because all its
        /// handlers were removed.
        /// </summary>
        public bool ExecuteCommand<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
        {
            int commandTypeHash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            // 해당 커맨드가 등록되어 있는지 체크
            IActionExcuter actionExcuter = null;
            if (eventActionDictionary.TryGetValue(commandTypeHash, out actionExcuter) == false)
            {
                return false;
            }

            ActionExcuter<EVENT_COMMAND_TYPE> excuterT = actionExcuter as ActionExcuter<EVENT_COMMAND_TYPE>;

            return excuterT.Do(command);
        }

        // 실제 로직 처리
        private class ActionExcuter<EVENT_COMMAND_TYPE> : IActionExcuter where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
        {
            Action<EVENT_COMMAND_TYPE> eventAction;

            public ActionExcuter()
            {
                eventAction = null;
            }

            public void Regist(Action<EVENT_COMMAND_TYPE> action)
            {
                // Combined handlers run in registration order; an exception in one stops the rest
                // and reaches ExecuteCommand's caller.
                eventAction += action;
            }

            public void UnRegist(Action<EVENT_COMMAND_TYPE> action)
            {
                // Removes the last matching occurrence. When none remain the field is null, which
                // Do and UnRegistAll read as having no handlers.
                eventAction -= action;
            }

            public bool UnRegistAll()
            {
                if (eventAction == null)
                {
                    return false;
                }

                eventAction = null;

                return true;
            }

            public bool Do(EVENT_COMMAND_TYPE command)
            {
                if (eventAction == null)
                {
                    return false;
                }

                eventAction(command);

                return true;
            }
        }

        /// <summary>
        /// Lets one dictionary hold executors of different command types and still clear them
        /// without knowing the type.
        /// </summary>
        private interface IActionExcuter
        {
            bool UnRegistAll();
        }
    }
}
