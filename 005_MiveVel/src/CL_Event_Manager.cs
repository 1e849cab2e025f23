/*
 * Owns the CL and UI EventCommunicator instances, both created in Awake and kept across scene
 * loads along with this GameObject. Components fetch them through the getters, which return null
 * until Awake has run.
 */
using OwlLibForUnity.EventUtil;
using UnityEngine;

public class CL_Event_Manager : MonoBehaviour
{
    private EventCommunicator CL_communicator;
    private EventCommunicator UI_communicator;

    public EventCommunicator Get_CL_communicator() { return CL_communicator; }

    public EventCommunicator Get_UI_communicator() { return UI_communicator; }


    public void Awake()
    {
        CL_communicator = new EventCommunicator();
        UI_communicator = new EventCommunicator();
        DontDestroyOnLoad(gameObject);
        Debug.Log("CL_Manager Initialize");
    }

    void OnApplicationQuit()
    {
        Debug.Log("CL_Manager : OnApplicationQuit");
    }

    public void Dispose()
    {
        // Only logs; the communicators and their handlers are left as they are.
        Debug.Log("@@@ CL_Event_Manager : Dispose");
    }

    public void Initialize()
    {
    }
}
