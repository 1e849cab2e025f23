/*
 * Dispatches typed command objects to handlers that also receive an owner. Each command type must
 * be a reference type within EVENT_COMMAND_CATEGORY_TYPE and gets its own ActionExcuter. The
 * excuter is created on the first Regist, stored under the int from
 * EventCommandObject<T>.eventTypeHash, and combines the type's handlers into one multicast
 * delegate. ExecuteCommand looks the excuter up by that same int and runs every handler in
 * registration order. UnRegist removes one handler, and UnRegistAll drops all handlers for a type
 * while keeping its dictionary entry.
 */
using System.Collections.Generic;

namespace ShareLib.EventUtil
{
    /// <summary>
    /// 이벤트 발생자 객체
    /// </summary>
    public class EventCommunicatorWithOwner<OWNER_TYPE, EVENT_COMMAND_CATEGORY_TYPE>
    {
        public delegate void CustomAction<OWNER, COMMAND>(OWNER owner, COMMAND command);

        /// <summary>
        /// Non-generic view so excuters for different command types can share one dictionary and be
        /// cleared without knowing their command type.
        /// </summary>
        private interface IActionExcuter
        {
            bool UnRegistAll();
        }

        private class ActionExcuter<EVENT_COMMAND_TYPE> : IActionExcuter
        {
            /// <summary>
            /// Multicast delegate; null means no handler is attached.
            /// </summary>
            CustomAction<OWNER_TYPE, EVENT_COMMAND_TYPE> eventAction;

            public ActionExcuter()
            {
                eventAction = null;
            }

            public void Regist(CustomAction<OWNER_TYPE, EVENT_COMMAND_TYPE> action)
            {
                eventAction += action;
            }

            public void UnRegist(CustomAction<OWNER_TYPE, EVENT_COMMAND_TYPE> action)
            {
                // Removing the last handler sets the delegate back to null, so Do then returns
                // false.
                eventAction -= action;
            }

            /// <returns>
            /// true : 할당된 동작이 있으며 이를 방출하는데 성공했을때 true
            /// false : 할당된 동작이 없을때
            /// </returns>
            public bool UnRegistAll()
            {
                if (null == eventAction)
                    return false;

                eventAction = null;

                return true;
            }

            public bool Do(OWNER_TYPE owner, EVENT_COMMAND_TYPE command)
            {
                if (null == eventAction)
                    return false;

                // Handlers run in the order they were registered; an exception from one propagates
                // and skips the rest.
                eventAction(owner, command);

                return true;
            }
        }

        /// <summary>
        /// Keys are command-type hash values; each value is the ActionExcuter&lt;T&gt; for the type
        /// that produced the key.
        /// </summary>
        Dictionary<int, IActionExcuter> eventActionDictionary;

        public EventCommunicatorWithOwner()
        {
            eventActionDictionary = new Dictionary<int, IActionExcuter>();
        }


        public bool Regist<EVENT_COMMAND_TYPE>(CustomAction<OWNER_TYPE, EVENT_COMMAND_TYPE> action)
            where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE
        {
            var eventCommandHashCode = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            IActionExcuter targetActionExcuter = null;

            ActionExcuter<EVENT_COMMAND_TYPE> targetTypeActionExcuter = null;

            // Reuses this type's excuter if present, otherwise creates and stores one. Registering
            // the same delegate twice adds it twice, so it will then run twice per command.
            if (true == eventActionDictionary.TryGetValue(eventCommandHashCode, out targetActionExcuter))
            {
                targetTypeActionExcuter = targetActionExcuter as ActionExcuter<EVENT_COMMAND_TYPE>;
            }
            else
            {
                targetTypeActionExcuter = new ActionExcuter<EVENT_COMMAND_TYPE>();

                eventActionDictionary.Add(eventCommandHashCode, targetTypeActionExcuter);

                targetActionExcuter = targetTypeActionExcuter;
            }

            targetTypeActionExcuter.Regist(action);

            return true;
        }

        public bool UnRegist<EVENT_COMMAND_TYPE>(CustomAction<OWNER_TYPE, EVENT_COMMAND_TYPE> action)
            where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE
        {
            var eventCommandHashCode = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            IActionExcuter targetActionExcuter = null;

            // Returns false only when the type never had a handler registered; it returns true
            // even if action was not among the registered handlers.
            if (false == eventActionDictionary.TryGetValue(eventCommandHashCode, out targetActionExcuter))
                return false;

            var actionExcuter = targetActionExcuter as ActionExcuter<EVENT_COMMAND_TYPE>;

            actionExcuter.UnRegist(action);

            return true;
        }

        public bool UnRegistAll<EVENT_COMMAND_TYPE>()
            where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE
        {
            var eventCommandHashCode = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            IActionExcuter targetActionExcuter = null;

            if (false == eventActionDictionary.TryGetValue(eventCommandHashCode, out targetActionExcuter))
                return false;

            // Returns false when the entry exists but already has no handlers.
            return targetActionExcuter.UnRegistAll();
        }

        public bool ExecuteCommand<EVENT_COMMAND_TYPE>(OWNER_TYPE owner, EVENT_COMMAND_TYPE command)
            where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE
        {
            var eventCommandHashCode = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            IActionExcuter targetActionExcuter = null;

            if (false == eventActionDictionary.TryGetValue(eventCommandHashCode, out targetActionExcuter))
                return false;

            var actionExcuter = targetActionExcuter as ActionExcuter<EVENT_COMMAND_TYPE>;

            // Returns false when the type has no handler attached, and true after the handlers
            // have run.
            return actionExcuter.Do(owner, command);
        }
    }
}
