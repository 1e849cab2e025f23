/*
 * Logging front with a plain message overload and format overloads taking one, three or any number
 * of arguments, plus one with an IFormatProvider, all tagged with a LogTypes value and a ushort
 * id.
 */
using System;

namespace ShareLib.Log
{
    public interface ILogger
    {
        void Write(LogTypes logType, ushort logId, string str);
        void Write(LogTypes logType, ushort logId, string format, object arg0);
        void Write(LogTypes logType, ushort logId, string format, params object[] args);
        void Write(LogTypes logType, ushort logId, IFormatProvider provider, string format, params object[] args);
        void Write(LogTypes logType, ushort logId, string format, object arg0, object arg1, object arg2);
    }
}
