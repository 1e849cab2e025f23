/*
 * Base for components that listen on the CL event communicator. Start hands that communicator to
 * the subclass's Handle_Regist, and OnDestroy routes it through Dispose to Handle_Dispose, so each
 * subclass registers and removes its own handlers. Protected helpers send commands to either the
 * CL or the UI communicator.
 */
using OwlLibForUnity.EventUtil;
using UnityEngine;

public abstract class CL_Component_Base : MonoBehaviour
{
    public virtual void Start()
    {
        Handle_Regist(DataBox.CL_handler.Get_CL_communicator());
    }

    public virtual void OnDestroy()
    {
        Dispose(DataBox.CL_handler.Get_CL_communicator());
    }
    public virtual void OnDestroyMe()
    {
        // Destroys only this component, not the GameObject it sits on.
        DestroyObject(this);
    }

    public abstract void Handle_Regist(EventCommunicator communicator);
    public abstract void Handle_Dispose(EventCommunicator communicator);

    public virtual void Dispose(EventCommunicator communicator)
    {
        // A null communicator skips Handle_Dispose, so subclasses need not guard against null
        // themselves.
        if (communicator == null)
        {
            return;
        }
        Handle_Dispose(communicator);
    }

    protected virtual bool ExecuteCommand_CL<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
    {
        // True only when the command's type has at least one registered handler, which has then
        // run.
        return DataBox.CL_handler.Get_CL_communicator().ExecuteCommand(command);
    }
    protected virtual bool ExecuteCommand_UI<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
    {
        return DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(command);
    }
}
