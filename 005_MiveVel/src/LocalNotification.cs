/*
 * Schedules and cancels device notifications by creating an Android Java object of a fixed class
 * for each call and invoking its methods.
 */
using UnityEngine;
public class LocalNotification
{

    static string fullClassName = "com.syderex.localnotification.MainActivity";

    public static void SendNotification(int id, int delayMs, string title, string message)
    {
        using (AndroidJavaObject javaObject = new AndroidJavaObject(fullClassName))
        if (javaObject != null)
        {
            // The Java method takes the delay last, after title and message.
            javaObject.Call("AddNotification", id, title, message, delayMs);
        }
    }

    public static void CancelNotification(int id)
    {
        using (AndroidJavaObject javaObject = new AndroidJavaObject(fullClassName))
        if (javaObject != null)
        {
            javaObject.Call("CancelNotification", id);
        }
    }
}
