/*
 * Runs queued Func<bool> tasks repeatedly on one ThreadWrapper worker until each reports
 * completion. New tasks go into a concurrent queue. On every pass Do moves them into a list owned
 * by the worker, runs every listed task once and drops those that returned true. Start, stop and
 * liveness calls are forwarded to the wrapped thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace ShareLib.ThreadUtil
{
    /// <summary>
    /// 반환값(bool)으로, Do함수가 완료된 후 루프를 돌아 종료할지, 슬립하고 다시 수행할지 결정할 수 있다.
    /// </summary>
    public sealed class BackgoundTaskExcutor : IThreadWrapper
    {
        private ThreadWrapper threadWrapper;
        private List<Func<bool>> taskList;
        private ConcurrentQueue<Func<bool>> additionalWaitTaskList;

        public BackgoundTaskExcutor()
        {
            threadWrapper = new ThreadWrapper(Do);
            taskList = new List<Func<bool>>();
            additionalWaitTaskList = new ConcurrentQueue<Func<bool>>();
        }

        public void Add(Func<bool> task)
        {
            additionalWaitTaskList.Enqueue(task);
        }

        #region IThreadWrapper 인터페이스 구현

        public bool IsAlive
        {
            get { return threadWrapper.IsAlive; }
        }

        public void Start()
        {
            threadWrapper.Start();
        }

        public void RequestSafeStop()
        {
            threadWrapper.RequestSafeStop();
        }

        public bool SafeStopWait(int timeOutForSecond)
        {
            return threadWrapper.SafeStopWait(timeOutForSecond);
        }
        #endregion

        private bool Do()
        {
            // Only the count seen at the start of the pass is drained, so tasks enqueued meanwhile
            // wait for the next pass instead of extending this one.
            for (int i = 0, maxSize = additionalWaitTaskList.Count; i < maxSize; i++)
            {
                Func<bool> task = null;
                if (additionalWaitTaskList.TryDequeue(out task) == false)
                {
                    break;
                }
                
                taskList.Add(task);
            }

            taskList.RemoveAll((Func<bool> task) => { return task(); });

            // Returning false makes the ThreadWrapper sleep its interval before the next pass.
            return false;
        }
    }
}
