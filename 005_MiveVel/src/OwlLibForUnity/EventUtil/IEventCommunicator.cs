/*
 * Declares one method taking a command typed as EventCommandObject of itself, returning bool.
 */
namespace OwlLibForUnity.EventUtil
{
    public interface IEventCommunicator
    {
        bool ExecuteCommand<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>;
    }
}
