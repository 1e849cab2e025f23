/*
 * Fans each log message out to every registered ILogWriter whose level admits it. The formatting
 * overloads build the final string with string.Format and then route it through the plain Write,
 * so filtering happens in one place.
 */
using System;
using System.Collections.Generic;

namespace ShareLib.Log
{
    public class Logger : ILogger
    {
        private List<ILogWriter> writerList;

        public Logger()
        {
            writerList = new List<ILogWriter>();
        }

        /// <summary>
        /// Writers are kept in insertion order and called in that order; adding the same writer
        /// twice makes it receive each message twice.
        /// </summary>
        public void AddWriter(ILogWriter writer)
        {
            writerList.Add(writer);
        }

        /// <summary>
        /// With no writers registered the message is dropped silently.
        /// </summary>
        public void Write(LogTypes logType, ushort logId, string str)
        {
            foreach (ILogWriter item in writerList)
            {
                // A writer is skipped when its EnableLoggingLevel is above the message's type, so
                // a writer set to a level receives that level and every higher one.
                if (item.EnableLoggingLevel > logType) 
                    continue;

                item.Write(logType, logId, str);
            }
        }

        public void Write(LogTypes logType, ushort logId, string format, object arg0)
        {
            string str = string.Format(format, arg0);
            this.Write(logType, logId, str);
        }

        public void Write(LogTypes logType, ushort logId, string format, params object[] args)
        {
            string str = string.Format(format, args);
            this.Write(logType, logId, str);
        }

        public void Write(LogTypes logType, ushort logId, IFormatProvider provider, string format, params object[] args)
        {
            string str = string.Format(provider, format, args);
            this.Write(logType, logId, str);
        }

        void Write(LogTypes logType, ushort logId, string format, object arg0, object arg1)
        {
            string str = string.Format(format, arg0, arg1);
            this.Write(logType, logId, str);
        }

        public void Write(LogTypes logType, ushort logId, string format, object arg0, object arg1, object arg2)
        {
            string str = string.Format(format, arg0, arg1, arg2);
            this.Write(logType, logId, str);
        }

        public static Logger Instance { get { return SingletonWrapper<Logger>.Instance; } }
    }
}
