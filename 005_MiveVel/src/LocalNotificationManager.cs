/*
 * Schedules the heart notification under fixed id 1, and cancels either it or the daily one with
 * id 2.
 */
using UnityEngine;

public class LocalNotificationManager : MonoBehaviour 
{
    int NOTIFICATION_ID_HEART = 1;
    int NOTIFICATION_ID_DAILY = 2;

    void Awake()
    {
    }

    public void SetNotification_Heart(int seconds)
    {
        // Cancels any pending heart notice first, then schedules one only when push is on; 90
        // seconds becomes 90000 ms.
        ClearNotification_Heart();

        if (UserInfo.Is_UsingPush)
        {
            LocalNotification.SendNotification(NOTIFICATION_ID_HEART, seconds * 1000, DB.Get_DBText (278), DB.Get_DBText(279));
        }
    }

    public void SetNotification_Daily(int seconds)
    {
    }

    public void ClearNotification_Heart()
    {
        LocalNotification.CancelNotification(NOTIFICATION_ID_HEART);
    }

    public void ClearNotification_Daily()
    {
        LocalNotification.CancelNotification(NOTIFICATION_ID_DAILY);
    }
}
