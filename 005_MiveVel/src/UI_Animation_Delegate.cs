/*
 * Calls the method named FunctionName on every component of FunctionObject through SendMessage.
 */
using UnityEngine;

public class UI_Animation_Delegate : MonoBehaviour
{

    public string FunctionName;
    public GameObject FunctionObject;

    public void OnEnd_Animation()
    {
        FunctionObject.SendMessage(FunctionName);
    }

}
