/*
 * Builds the Android recorder on the first call, then keeps returning that same object.
 */
using UnityEngine;

public class GLinkRecord
{
    private static IGLinkRecord glinkRecord = null;

    public static IGLinkRecord sharedInstance()
    {
        if (glinkRecord == null)
        {
            glinkRecord = new GLinkRecordAndroid();
        }
        return glinkRecord;
    }
}
