/*
 * Every frame, shows the time left on the time-limited purchase as HH:MM:SS, and hides its own
 * object once that time has passed. Hours is the 0–23 component, so whole days are not shown.
 * After hiding, Update stops until other code activates the object again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class SalePackage_Timer_Updater : MonoBehaviour {
    public Image item_Icon;
    public Text time_Text;

    private void Update()
    {
        if (TimeItemInfo.TimeLimit_Purchase_Timer > System.DateTime.Now)
        {
            TimeSpan t_time = TimeSpan.FromSeconds((TimeItemInfo.TimeLimit_Purchase_Timer - System.DateTime.Now).TotalSeconds);
            string str_time = string.Format("{0:D2}:{1:D2}:{2:D2}", t_time.Hours, t_time.Minutes, t_time.Seconds);
            time_Text.text = str_time;
        }
        else {
            this.gameObject.SetActive(false);
        }

    }

}
