/*
 * Schedules a callback that runs only if an IAsyncResult is still pending after a wait.
 * TimeTaskExcuter ticks an AsyncResultTaskExcuter, which stays available only while the operation
 * is incomplete. If the operation finishes first, TimeTaskExcuter.Update ends the task without
 * invoking the function. Otherwise the function receives the IAsyncResult once, because the base
 * is built with isInfinite false.
 */
using System;

namespace ShareLib
{
    /// <summary>
    /// 비동기 Task를 위한 클래스
    /// </summary>
    public class AsyncResultTimeExcuter : TimeTaskExcuter
    {
        public delegate void AsyncResultExcuteFunction(IAsyncResult asyncResult);

        public AsyncResultTimeExcuter(long key, double waitSecond, IAsyncResult asyncResult, AsyncResultExcuteFunction excuteFunction) :
            base(key, waitSecond, new AsyncResultTaskExcuter(asyncResult, excuteFunction), false)
        {
        }
        
        public static class Util
        {
            /// <summary>
            /// Matches AsyncResultExcuteFunction, so it can be passed as the callback; it closes
            /// the wait handle of an operation that has not completed by the deadline.
            /// </summary>
            public static void ExcuteAsyncResultCloser(IAsyncResult asyncResult)
            {
                if (false == asyncResult.IsCompleted)
                {
                    asyncResult.AsyncWaitHandle.Close();
                }
            }
        }
        public sealed class AsyncResultTaskExcuter : IExcuter
        {
            private readonly AsyncResultExcuteFunction m_ExcuteFunction;
            private readonly IAsyncResult m_AsyncResult;

            public AsyncResultTaskExcuter(IAsyncResult asyncResult, AsyncResultExcuteFunction excuteFunction)
            {
                m_AsyncResult = asyncResult;
                m_ExcuteFunction = excuteFunction;
            }

            public bool IsAvailable()
            {
                if (false == m_AsyncResult.IsCompleted) return true;
                else return false;
            }

            public void Excute()
            {
                m_ExcuteFunction.Invoke(m_AsyncResult);
            }
        }
    }
}
