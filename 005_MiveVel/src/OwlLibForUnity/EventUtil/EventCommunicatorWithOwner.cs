/*
 * Same type-keyed handler registry as EventCommunicator, except that each handler also receives an
 * owner of OWNER_TYPE. The owner is never stored: ExecuteCommand takes it on each call and passes
 * it, with the command, to every handler of that command type, so one instance can serve many
 * owners. Executors are created on first Regist and stay in the dictionary after their handlers
 * are removed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OwlLibForUnity.EventUtil
{
    /// <summary>
    /// 유니티의 EventTrigger과 대체될 친구
    /// </summary>
    public class EventCommunicatorWithOwner<OWNER_TYPE>
    {
        /// <summary>
        /// Handler signature with the owner first. It is declared inside the generic class, so
        /// handlers are typed as CustomAction&lt;OWNER_TYPE, COMMAND&gt;.
        /// </summary>
        public delegate void CustomAction<OWNER, COMMAND>(OWNER owner, COMMAND command);

        Dictionary<int, IActionExcuter> eventActionDictionary;

        public EventCommunicatorWithOwner()
        {
            eventActionDictionary = new Dictionary<int, IActionExcuter>();
        }

        /// <summary>
        /// Always returns true; registering the same delegate twice makes it run twice per command.
        /// </summary>
        public bool Regist<EVENT_COMMAND_TYPE>(CustomAction<OWNER_TYPE, EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
        {
            int commandTypeHash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            IActionExcuter outIActionExcuter = null;
            ActionExcuter<EVENT_COMMAND_TYPE> excuterT = null;

            if (eventActionDictionary.TryGetValue(commandTypeHash, out outIActionExcuter))
            {
                excuterT = outIActionExcuter as ActionExcuter<EVENT_COMMAND_TYPE>;
            }
            else
            {
                excuterT = new ActionExcuter<EVENT_COMMAND_TYPE>();
                eventActionDictionary.Add(commandTypeHash, excuterT);
                outIActionExcuter = excuterT;
            }

            excuterT.Regist(action);

            return true;
        }

        /// <summary>
        /// False only when the command type has no entry; an unknown delegate is ignored and still
        /// yields true.
        /// </summary>
        public bool UnRegist<EVENT_COMMAND_TYPE>(CustomAction<OWNER_TYPE, EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
        {
            int commandTypeHash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            // 해당 커맨드가 등록되어 있는지 체크
            IActionExcuter outIActionExcuter = null;
            if (eventActionDictionary.TryGetValue(commandTypeHash, out outIActionExcuter) == false)
            {
                return false;
            }

            ActionExcuter<EVENT_COMMAND_TYPE> excuterT = outIActionExcuter as ActionExcuter<EVENT_COMMAND_TYPE>;

            excuterT.UnRegist(action);

            return true;
        }

        /// <summary>
        /// Clears all handlers of the type while keeping its entry. Returns false when there was no
        /// entry or it had no handlers.
        /// </summary>
        public bool UnRegistAll<EVENT_COMMAND_TYPE>() where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
        {
            int commandTypeHash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            // 해당 커맨드가 등록되어 있는지 체크
            IActionExcuter outIActionExcuter = null;
            if (eventActionDictionary.TryGetValue(commandTypeHash, out outIActionExcuter) == false)
            {
                return false;
            }

            return outIActionExcuter.UnRegistAll();
        }

        /// <summary>
        /// Runs every handler synchronously with this owner and command. Returns false when the
        /// type has no entry or no handlers remain.
        /// </summary>
        public bool ExecuteCommand<EVENT_COMMAND_TYPE>(OWNER_TYPE owner, EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
        {
            int commandTypeHash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

            // 해당 커맨드가 등록되어 있는지 체크
            IActionExcuter outIActionExcuter = null;
            if (eventActionDictionary.TryGetValue(commandTypeHash, out outIActionExcuter) == false)
            {
                return false;
            }

            ActionExcuter<EVENT_COMMAND_TYPE> excuterT = outIActionExcuter as ActionExcuter<EVENT_COMMAND_TYPE>;

            return excuterT.Do(owner, command);
        }

        // 실제 로직 처리
        private class ActionExcuter<EVENT_COMMAND_TYPE> : IActionExcuter where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
        {
            CustomAction<OWNER_TYPE, EVENT_COMMAND_TYPE> eventAction;

            public ActionExcuter()
            {
                eventAction = null;
            }

            public void Regist(CustomAction<OWNER_TYPE, EVENT_COMMAND_TYPE> action)
            {
                // Combined handlers run in registration order; an exception in one stops the rest
                // and propagates to ExecuteCommand's caller.
                eventAction += action;
            }

            public void UnRegist(CustomAction<OWNER_TYPE, EVENT_COMMAND_TYPE> action)
            {
                // Removes the last matching occurrence. When none remain the field is null again
                // and Do returns false.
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

            public bool Do(OWNER_TYPE owner, EVENT_COMMAND_TYPE command)
            {
                if (eventAction == null)
                {
                    return false;
                }

                eventAction(owner, command);

                return true;
            }
        }

        /// <summary>
        /// Non-generic view, so executors for different command types share one dictionary.
        /// </summary>
        private interface IActionExcuter
        {
            bool UnRegistAll();
        }
    }
}
