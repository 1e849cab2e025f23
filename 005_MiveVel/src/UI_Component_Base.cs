/*
 * Base for UI components that register handlers on the UI communicator in Start, unregister them
 * in OnDestroy, and implement OnClick_Close. Unlike the CL base, OnDestroyMe destroys the whole
 * GameObject. Unregistering is skipped once the application is quitting.
 */
using OwlLibForUnity.EventUtil;
using UnityEngine;

public abstract class UI_Component_Base : MonoBehaviour
{
    /// <summary>
    /// Static, so one quit notification disables Dispose for every UI component; nothing in this
    /// class sets it back to false.
    /// </summary>
    private static bool IsDisposeUnable;

    public virtual void Start()
    {
        Debug.Log("UI_Component_Base : Start");
        Handle_Regist(DataBox.CL_handler.Get_UI_communicator());
    }

    public virtual void OnDestroy()
    {
        Dispose(DataBox.CL_handler.Get_UI_communicator());
    }
    public virtual void OnDestroyMe()
    {
        DestroyObject(this.gameObject);
    }

    public abstract void Handle_Regist(EventCommunicator communicator);
    public abstract void Handle_Dispose(EventCommunicator communicator);
    public abstract void OnClick_Close();

    public virtual void Dispose(EventCommunicator communicator)
    {
        if (communicator == null)
        {
            return;
        }
        if (IsDisposeUnable == true)
        {
            Debug.Log("UI_Component_Base.Dispose is unable");
            return;
        }
        Handle_Dispose(communicator);
    }
    void OnApplicationQuit()
    {
        Debug.Log("UI_Component_Base.OnApplicationQuit");
        IsDisposeUnable = true;
    }
    protected virtual void ExecuteCommand_CL<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
    {
        // The bool from ExecuteCommand is discarded, so callers cannot tell whether any handler
        // ran.
        DataBox.CL_handler.Get_CL_communicator().ExecuteCommand(command);
    }
    protected virtual void ExecuteCommand_UI<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
    {
        DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(command);
    }
}
