/*
 * Builds the Android implementation of IGLinkNaverId on the first call, then keeps returning that
 * same object.
 */
using UnityEngine;

public class GLinkNaverId
{
    private static IGLinkNaverId glinkNaverId = null;

    public static IGLinkNaverId sharedInstance()
    {
        if (glinkNaverId == null)
        {
            glinkNaverId = new GLinkNaverIdAndroid();
        }
        return glinkNaverId;
    }
}
