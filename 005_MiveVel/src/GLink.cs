/*
 * Creates the Android community service object on first request and returns that same object
 * afterwards.
 */
using UnityEngine;

public class GLink
{
    private static IGLink glink = null;

    public static IGLink sharedInstance()
    {
        if (glink == null)
        {
            glink = new GLinkAndroid();
        }
        return glink;
    }
}
