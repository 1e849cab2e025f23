/*
 * Routes commands to handlers by the command's concrete type. Each type's cached hash from
 * EventCommandObject keys a dictionary whose value is an ActionExcuter holding a multicast
 * delegate of every handler registered for that type. Regist creates the entry on first use, and
 * UnRegist, UnRegistAll and ExecuteCommand look it up and return false when it is absent. Entries
 * are never removed from the dictionary, only emptied.
 */
namespace ShareLib.EventUtil
{
    using System.Collections.Generic;
    using System;

    public class EventCommunicator<EVENT_COMMAND_CATEGORY_TYPE> : IEventCommunicator<EVENT_COMMAND_CATEGORY_TYPE>, IEventCommunicatorRegister<EVENT_COMMAND_CATEGORY_TYPE>
    {
        public EventCommunicator()
        {
            eventActionDictionary = new Dictionary<int, IActionExcuter>();
        }

        /// <summary>
        /// Always returns true. Registering the same delegate twice makes it run twice per command,
        /// because combining delegates appends to the invocation list.
        /// </summary>
        public bool Regist<EVENT_COMMAND_TYPE>(Action<EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE
        {
            var eventHash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            IActionExcuter baseExcuter = null;
            ActionExcuter<EVENT_COMMAND_TYPE> excuter = null;
            if(eventActionDictionary.TryGetValue(eventHash, out baseExcuter) == true)
            {
                excuter = baseExcuter as ActionExcuter<EVENT_COMMAND_TYPE>;
            }
            else
            {
                excuter = new ActionExcuter<EVENT_COMMAND_TYPE>();
                eventActionDictionary.Add(eventHash, excuter);
                baseExcuter = excuter;
            }

            excuter.Regist(action);
            return true;
        }
        public bool UnRegist<EVENT_COMMAND_TYPE>(Action<EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE
        {
            var eventHash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            IActionExcuter baseExcuter = null;
            if(eventActionDictionary.TryGetValue(eventHash, out baseExcuter) == false)
                return false;

            var excuter = baseExcuter as ActionExcuter<EVENT_COMMAND_TYPE>;
            // Removes the last matching occurrence of the delegate. Once the list is empty the
            // delegate becomes null, and ExecuteCommand then returns false for this type.
            excuter.UnRegist(action);
            return true;
        }
        public bool UnRegistAll<EVENT_COMMAND_TYPE>() where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE
        {
            var eventHash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            IActionExcuter baseExcuter = null;
            if(eventActionDictionary.TryGetValue(eventHash, out baseExcuter) == false)
                return false;

            // Returns false when the type has an entry but no handlers are left.
            return baseExcuter.UnRegistAll();
        }
        
        /// <summary>
        /// Returns false when no handler is registered for the type. Otherwise every handler runs
        /// synchronously in registration order, and an exception from one stops the rest and
        /// propagates to the caller.
        /// </summary>
        public bool ExecuteCommand<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE
        {
            var eventHash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            IActionExcuter baseExcuter = null;
            if(eventActionDictionary.TryGetValue(eventHash, out baseExcuter) == false)
                return false;

            var excuter = baseExcuter as ActionExcuter<EVENT_COMMAND_TYPE>;
            return excuter.Do(command);
        }

        /// <summary>
        /// A non-generic view, so the dictionary can hold excuters of different command types and
        /// UnRegistAll needs no cast.
        /// </summary>
        private interface IActionExcuter
        {
            bool UnRegistAll();
        }

        private class ActionExcuter<EVENT_COMMAND_TYPE> : IActionExcuter
        {
            public ActionExcuter()
            {
                eventAction = null;
            }

            public void Regist(Action<EVENT_COMMAND_TYPE> action)
            {
                eventAction += action;
            }
            public void UnRegist(Action<EVENT_COMMAND_TYPE> action)
            {
                eventAction -= action;
            }
            public bool UnRegistAll()
            {
                if (eventAction == null)
                    return false;

                eventAction = null;
                return true;
            }

            public bool Do(EVENT_COMMAND_TYPE command)
            {
                if (eventAction == null)
                    return false;

                eventAction(command);
                return true;
            }

            private Action<EVENT_COMMAND_TYPE> eventAction;
        }

        private Dictionary<int, IActionExcuter> eventActionDictionary;
    }
}
