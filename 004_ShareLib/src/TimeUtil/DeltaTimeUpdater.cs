/*
 * Drives a list of IDeltaTimeUpdatable objects with the time elapsed since the previous Update.
 * Each Update takes one reading from its own DeltaTimer, which moves its mark forward. It then
 * passes that same interval to every registered object in insertion order.
 */
using System;
using System.Collections.Generic;

namespace ShareLib.TimeUtil
{
    public class DeltaTimeUpdater
    {
        private List<IDeltaTimeUpdatable> updateList; // 임시로 리스트 형태로 관리
        private DeltaTimer timer;

        public DeltaTimeUpdater()
        {
            updateList = new List<IDeltaTimeUpdatable>();
            timer = new DeltaTimer();
            timer.Reset();
        }

        public void ResetTimer()
        {
            timer.Reset();
        }

        public void Update()
        {
            var dt = timer.GetDeltaTime();

            // The list is copied before the loop, so objects added during a pass are first
            // updated on the next call.
            var snapshot = updateList.ToArray();
            for (int i = 0, iEnd = snapshot.Length; i < iEnd; i++)
            {
                if (updateList.Contains(snapshot[i]))
                    snapshot[i].Update(dt);
            }
        }

        public void Add(IDeltaTimeUpdatable updateObject)
        {
            updateList.Add(updateObject);
        }

        public void Remove(IDeltaTimeUpdatable updateObject)
        {
            updateList.Remove(updateObject);
        }
    }

    public class DeltaTimer
    {
        DateTime lastTime;
        public DeltaTimer()
        {
            lastTime = DateTime.Now;
        }

        public TimeSpan GetDeltaTime()
        {
            var xNow = DateTime.Now;
            var xTimeDelta = xNow - lastTime;

            lastTime = xNow;

            // A negative difference, as when the system clock is set back, is reported as zero.
            if (TimeSpan.Zero > xTimeDelta)
                return TimeSpan.Zero;

            return xTimeDelta;
        }

        public void Reset()
        {
            lastTime = DateTime.Now;
        }
    }
}
