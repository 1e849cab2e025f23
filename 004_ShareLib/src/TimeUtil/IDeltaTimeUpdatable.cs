/*
 * Something advanced by Update with elapsed time as a TimeSpan.
 */
using System;

namespace ShareLib.TimeUtil
{
    public interface IDeltaTimeUpdatable
    {
        void Update(TimeSpan deltaTime);
    }
}
