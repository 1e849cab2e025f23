/*
 * Counts down to open_time every frame, showing the remaining time as hh:mm:ss. When a running
 * countdown reaches zero, it calls EndTimer on the Story_Item_UI two parents up and hides itself.
 * If open_time has already passed when it first updates, it just hides.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StoryOpenTimer : MonoBehaviour
{
    public DateTime open_time;
    public Text time_text;
    bool counting = false;

    void Update()
    {
        if (open_time > DateTime.Now)
        {
            counting = true;
            double diff_minutes = (open_time - DateTime.Now).TotalSeconds;
            // Remaining seconds are truncated to an int, so 3725.6 seconds shows as 01:02:05.
            time_text.text = new TimeSpan(0, 0, (int)diff_minutes).ToString();
        }
        else if (counting == true)
        {
            counting = false;
            transform.parent.parent.GetComponent<Story_Item_UI>().EndTimer();
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
