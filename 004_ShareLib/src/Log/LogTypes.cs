/*
 * Log types numbered 1 to 5; default(LogTypes) is 0, which matches none of them.
 */
namespace ShareLib.Log
{
    public enum LogTypes : int
    {
        INFO = 1,
        IMPORTANT = 2,
        WARNING = 3,
        ERROR = 4,
        EXCEPTION = 5
    }
}
