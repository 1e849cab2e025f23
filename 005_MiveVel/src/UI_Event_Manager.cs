/*
 * Connects a UI behaviour to the UI event communicator from DataBox.CL_handler. Start registers
 * the subclass's handlers and OnDestroy removes them, while the two ExecuteCommand helpers send
 * commands on the CL or the UI channel.
 */
using UnityEngine;
using OwlLibForUnity.EventUtil;

/// <summary>
/// UI에 이벤트 기능을 넣어주는 스크립트. 절대로 Update를 쓰지마시오!!!
/// </summary>
public abstract class UI_Event_Manager : MonoBehaviour
{
    public virtual void Start()
    {
        Handle_Regist(DataBox.CL_handler.Get_UI_communicator());
    }

    public abstract void Handle_Regist(EventCommunicator communicator);

    public virtual void OnDestroy()
    {
        Dispose(DataBox.CL_handler.Get_UI_communicator());
    }

    public virtual void Dispose(EventCommunicator communicator)
    {
        // A null communicator at destroy time skips unregistering.
        if (communicator == null) return;

        Handle_Dispose(communicator);
    }

    public abstract void Handle_Dispose(EventCommunicator communicator);


    /// <summary>
    /// The first helper sends to the CL communicator; the second, on the same line, sends to the UI
    /// communicator that these components register on.
    /// </summary>
    protected virtual void ExecuteCommand_CL<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>
    {        DataBox.CL_handler.Get_CL_communicator().ExecuteCommand(command);    }    protected virtual void ExecuteCommand_UI<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : EventCommandObject<EVENT_COMMAND_TYPE>    {        DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(command);    }
}
