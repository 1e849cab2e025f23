/*
 * Runs a Func<bool> in a loop on a dedicated thread until a stop is requested. The function's
 * result sets the pacing: true runs it again at once, and false sleeps for the configured
 * interval, which is one millisecond unless set otherwise. Start, RequestSafeStop and SafeStopWait
 * share lockObject, and the stop flag is the only signal the loop reads.
 */
using System;
using System.Threading;

namespace ShareLib.ThreadUtil
{
    /// <summary>
    /// 반환값(bool)으로, Do함수가 완료된 후 루프를 돌아 종료할지, 슬립하고 다시 수행할지 결정할 수 있다.
    /// </summary>
    public sealed class ThreadWrapper : IThreadWrapper
    {
        private Thread thread;
        private bool isRequestSafeStop;
        private object lockObject;
        private readonly Func<bool> doFunction;

        private int sleepMilleSecond;

        public ThreadWrapper(Func<bool> doFunction)
        {
            sleepMilleSecond = 1;
            thread = new Thread(ThreadRun);
            isRequestSafeStop = false;
            lockObject = new object();
            this.doFunction = doFunction;
        }

        public ThreadWrapper(Func<bool> doFunction, TimeSpan sleepTimeout)
        {
            // The interval is kept as whole milliseconds clamped to int range, so for example 2.7
            // ms becomes 2 ms.
            sleepMilleSecond = ShareLib.Types.RoundDown.DoubleToInt32(sleepTimeout.TotalMilliseconds);
            thread = new Thread(ThreadRun);
            isRequestSafeStop = false;
            lockObject = new object();
            this.doFunction = doFunction;
        }

        public TimeSpan SleepTimeout
        {
            get { return TimeSpan.FromMilliseconds(sleepMilleSecond); }
            set { sleepMilleSecond = ShareLib.Types.RoundDown.DoubleToInt32(value.TotalMilliseconds); }
        }

        #region IThreadWrapper 인터페이스 구현

        public bool IsAlive
        {
            get { return thread.IsAlive; }
        }

        public void Start()
        {
            lock (lockObject)
            {
                // A Thread object can be started only once; this guard only prevents a second
                // Start while it is still running.
                if (thread.IsAlive)
                    return;

                // RequestSafeStop를 호출하고 나서 스레드 시작을 호출 할 경우
                // isRequestSafeStop이 true로 체크되어 있으면 위험하다
                isRequestSafeStop = false;
                thread.Start();
            }
        }

        public void RequestSafeStop()
        {
            lock(lockObject)
            {
                isRequestSafeStop = true;
            }
        }

        /// <summary>
        /// 안전한 스레드 종료를 보증 할 수 없음. 스레드 종료에 실패시 강제종료 처리 필요.
        /// </summary>
        /// <param name="timeOutForSecond"></param>
        /// <returns></returns>
        public bool SafeStopWait(int timeOutForSecond)
        {
            lock (lockObject)
            {
                if(false == isRequestSafeStop)
                    RequestSafeStop();

                if (false == thread.IsAlive)
                    return true;

                // The timeout is given in seconds and converted to milliseconds for Join, so 5
                // waits up to 5000 ms; false means the thread was still running when the wait
                // ended.
                return thread.Join(timeOutForSecond * 1000);
            }
        }
        #endregion

        private void ThreadRun()
        {

            // The flag is read once per iteration, so a stop takes effect only after the current
            // doFunction call and any sleep finish.
            while (false == isRequestSafeStop)
            {
                // 리턴값이 true면 슬립 없이 바로 다음 동작 수행
                // 리턴값이 false면 Sleep 후 다음 동작 수행
                if(false == doFunction())
                    Thread.Sleep(sleepMilleSecond);
            }
        }
    }
}
