/*
 * Console-oriented measuring helpers. DeltaTimer stores the last reading of DateTime.Now and
 * reports the time since it. Most of its readers move that mark forward, so successive calls
 * measure consecutive intervals. GCInfo prints how many collections each GC generation has had.
 */
using System;
using System.Collections.Generic;

namespace ShareLib.TestUtil
{
    public class DeltaTimer
    {
        private DateTime m_LastDateTime;

        public DeltaTimer()
        {
            Reset();
        }

        public void Reset()
        {
            m_LastDateTime = DateTime.Now;
        }

        public TimeSpan GetDeltaTimeTimeSpanWithNoReset()
        {
            // Unlike the other readers this leaves m_LastDateTime unchanged, so repeated calls
            // measure from the same mark.
            var now = System.DateTime.Now;
            var current = now - m_LastDateTime;
            return current;
        }

        public double GetDeltaTimeForSecond()
        {
            var now = System.DateTime.Now;
            var current = now - m_LastDateTime;
            m_LastDateTime = now;

            // A tick is 100 ns, so dividing by ten million gives seconds: 15,000,000 ticks yields
            // 1.5.
            double second = (current.Ticks / 10000000.0);
            return second;
        }

        public double GetDeltaTimeForMicroSecond()
        {
            var now = System.DateTime.Now;
            var current = now - m_LastDateTime;
            m_LastDateTime = now;

            // The division is integer division on long before conversion, so sub-microsecond
            // remainders are dropped: 25 ticks gives 2.
            double micro = (current.Ticks / 10);
            return micro;
        }

        private TimeSpan GetDeltaTime()
        {
            var now = System.DateTime.Now;
            var current = now - m_LastDateTime;
            m_LastDateTime = now;

            return current;
        }

        public void WriteDeltaTime(string label)
        {
            var current = GetDeltaTime();

            // Prints the interval as milliseconds and as seconds, and resets the mark through
            // GetDeltaTime.
            System.Console.WriteLine(string.Format("[{0}] duration : {1}, duration per second : {2}", label, current.TotalMilliseconds, current.TotalSeconds));
        }
    }

    public sealed class GCInfo
    {
        /// <summary>
        /// 호출마다 수행횟수를 기록하고, Gen0 Gen1 Gen2 상황을 출력
        /// 만약 Gen1 또는 Gen2가 1이라도 증가했다면 비효율적인 메모리 수행중
        /// </summary>
        public static void WriteGCState()
        {
            List<int> gcCountResult = new List<int>();

            // 0 Generation부터 최대 Generation까지
            for (int generationIndex = 0; generationIndex <= GC.MaxGeneration; generationIndex++)
            {
                gcCountResult.Add(GC.CollectionCount(generationIndex));
            }

            for (int resultIndex = 0; resultIndex < gcCountResult.Count; resultIndex++)
            {
                Console.WriteLine(string.Format("GC, Generation : [{0}], Count : {1}", resultIndex, gcCountResult[resultIndex]));
            }
        }
    }
}
