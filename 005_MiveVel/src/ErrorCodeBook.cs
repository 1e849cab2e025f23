/*
 * Text numbers (DB texts) of the messages shown before the game goes back to the start.
 */
public class ErrorCodeBook
{
    public enum Note
    {
        T000002_YourVersionIsOutOfdate_UpdateGame = 18,     // the same text as HttpManager_ErrorSupport's NOT_SUPPORT_SHARE_LOGIC_VERSION
    }
}
