/*
 * Refreshes the heart countdown on the sibling UserState_UI every frame.
 */
using UnityEngine;

public class Heart_Timer_Updater : MonoBehaviour
{
    void Update()
    {
        GetComponent<UserState_UI>().Print_Heart_Timer();
    }
}
