/*
 * A log sink writing a type, a ushort id and a message, which exposes its enabled logging level.
 */
namespace ShareLib.Log
{
    public interface ILogWriter
    {
        void Write(LogTypes logType, ushort logId, string message);
        LogTypes EnableLoggingLevel { get; }
    }
}
