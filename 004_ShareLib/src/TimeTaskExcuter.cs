/*
 * Runs an action once, or repeatedly, after a set number of seconds has built up from per-tick
 * delta times. The action is an IExcuter, either supplied directly or a DelegateExcuter built from
 * an ExcuteFunction. Update returns true when the task is finished, and TaskExcuterManager.Update
 * uses that to drop it from its list. An IExcuter that reports unavailable ends the task before
 * any time is counted.
 */
using System;

namespace ShareLib
{
    /// <summary>
    /// Time Task Execute, 특정 시간 후에 실행을 할 때 사용
    /// </summary>
    public class TimeTaskExcuter : ITaskExcuter
    {
        public delegate void ExcuteFunction();

        public interface IExcuter
        {
            bool IsAvailable();
            void Excute();
        }

        class DelegateExcuter : IExcuter
        {
            ExcuteFunction excuteFunction;
            public DelegateExcuter(ExcuteFunction excuteFunction)
            {
                this.excuteFunction = excuteFunction;
            }
            public bool IsAvailable() { return true; }
            public void Excute() { this.excuteFunction.Invoke(); }
        }

        double cumulativeTime;
        readonly long key;

        readonly IExcuter excuter;
        readonly double waitingSecond;
        readonly bool isInfinite;

        public TimeTaskExcuter(long keyObject, double waitSecond, IExcuter excuter, bool isInfinite = false)
        {
            this.key = keyObject;

            this.excuter = excuter;
            this.waitingSecond = waitSecond;
            this.cumulativeTime = 0.0d;

            this.isInfinite = isInfinite;
        }

        public TimeTaskExcuter(long keyObject, double waitSecond, ExcuteFunction excuteFunction, bool isInfinite = false)
        {
            this.key = keyObject;
            this.excuter = new DelegateExcuter(excuteFunction);
            this.waitingSecond = waitSecond;
            this.cumulativeTime = 0.0d;

            this.isInfinite = isInfinite;
        }
        public long Key { get { return this.key; } }

        public bool IsEqualKey(long key) { return this.key == key; }

        /// <summary>
        /// true : Task Ended.<para/>
        /// false : Task in Progress.<para/>
        /// </summary>
        public bool Update(double deltaTime)
        {
            if (false == this.excuter.IsAvailable())
                return true;

            this.cumulativeTime += deltaTime;
            // The test is strictly greater: with a 1.0 second wait and 0.5 second ticks, the
            // second tick reaches 1.0 and keeps waiting, and the third reaches 1.5 and runs.
            if (this.waitingSecond < this.cumulativeTime)
            {
                this.excuter.Excute();
                // A repeating task restarts from zero, so time beyond the wait on the firing tick
                // is discarded rather than carried over.
                if (false == isInfinite) return true;
                else this.cumulativeTime = 0.0d;
            }
            return false;
        }
    }
}
