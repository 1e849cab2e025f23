/*
 * Rounds a DateTime down to a multiple of a span counted from DateTime's tick zero: truncating
 * 10:37:25 by 15 minutes gives 10:30:00.
 */
using System;

namespace ShareLib.TimeUtil
{
    public static class Functions
    {
        // timeSpan은 0이 아닌 음수 또는 양수값을 사용해야함.
        public static DateTime Truncate(DateTime dateTime, TimeSpan timeSpan)
        {
            if (timeSpan == TimeSpan.Zero)
                return dateTime;

            return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }
    }
}
