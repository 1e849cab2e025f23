// Stand-in for DOTween's tween types (DG.Tweening.Tween, Tweener, Sequence): a tween's position
// moves with simulated time; loops (Restart, Yoyo, Incremental, -1 = forever), relative end
// values and nested tweens in sequences behave as in DOTween. Start values are taken when a tween
// first runs, so a tween later in a sequence starts where the earlier one left its value.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float loopDuration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool isRelative;
        internal bool autoKill = true;
        internal bool isPlaying = true;
        internal bool active = true;
        internal bool isSequenced;
        internal bool startupDone;
        internal TweenCallback onComplete;
        internal float position;
        int lastLoop = -1;
        bool completeFired;

        internal Tween()
        {
        }

        public float Duration(bool includeLoops = true)
        {
            return includeLoops ? FullDuration : loopDuration;
        }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : loopDuration * loops; }
        }

        internal bool IsComplete
        {
            get { return loops >= 0 && position >= FullDuration; }
        }

        // Moves the tween to a position (time from its start, all loops counted) and fires
        // OnComplete when it reaches its end.
        internal void Goto(float pos)
        {
            float full = FullDuration;
            if (pos > full) pos = full;
            if (pos < 0f) pos = 0f;

            int loop;
            float loopTime;
            if (loopDuration <= 0f)
            {
                loop = loops < 0 ? 0 : loops - 1;
                loopTime = 0f;
            }
            else
            {
                loop = (int)(pos / loopDuration);
                loopTime = pos - loop * loopDuration;
                if (loops >= 0 && loop >= loops)
                {
                    loop = loops - 1;
                    loopTime = loopDuration;
                }
            }

            if (lastLoop >= 0 && loop > lastLoop)
            {
                // Finish the loop the playhead has just left.
                ApplyLoop(loopDuration, loop - 1);
            }
            ApplyLoop(loopTime, loop);
            lastLoop = loop;
            position = pos;

            if (loops >= 0 && pos >= full)
            {
                if (!completeFired)
                {
                    completeFired = true;
                    TweenManager.Fire(onComplete);
                }
            }
            else
            {
                completeFired = false;
            }
        }

        internal void Rewind()
        {
            lastLoop = -1;
            completeFired = false;
            if (startupDone)
            {
                ApplyLoop(0f, 0);
            }
            position = 0f;
        }

        // Applies the value at a time within one loop.
        internal abstract void ApplyLoop(float loopTime, int loop);

        internal virtual bool IsTargetLost()
        {
            UnityEngine.Object unityTarget = target as UnityEngine.Object;
            return !ReferenceEquals(unityTarget, null) && unityTarget == null;
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
        }

        // Takes the start value (and the end value, when relative) as the tween first runs.
        internal abstract void Startup();

        // Sets the value at an eased fraction of the way from start to end, in the given loop.
        internal abstract void Apply(float eased, int loop);

        internal override void ApplyLoop(float loopTime, int loop)
        {
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            float f = loopDuration > 0f ? loopTime / loopDuration : 1f;
            if (f > 1f) f = 1f;
            if (loopType == LoopType.Yoyo && (loop & 1) == 1)
            {
                f = 1f - f;
            }
            // DOTween's default ease (OutQuad).
            float eased = f * (2f - f);
            Apply(eased, loopType == LoopType.Incremental ? loop : 0);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        float lastInsertTime;

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            return Insert(loopDuration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(lastInsertTime, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            TweenManager.Remove(t);
            t.isSequenced = true;
            t.autoKill = false;
            t.isPlaying = true;
            if (t.loops < 0)
            {
                // A nested tween cannot loop forever.
                t.loops = 1;
            }
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            lastInsertTime = atPosition;
            loopDuration = Math.Max(loopDuration, atPosition + t.FullDuration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            loopDuration += interval;
            return this;
        }

        internal override void ApplyLoop(float loopTime, int loop)
        {
            startupDone = true;
            float local = loopType == LoopType.Yoyo && (loop & 1) == 1 ? loopDuration - loopTime : loopTime;
            // Nested tweens the playhead is now before go back to their start, latest first...
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].Key > local && items[i].Value.startupDone)
                {
                    items[i].Value.Rewind();
                }
            }
            // ...then the ones it has reached move to their place, in order.
            foreach (KeyValuePair<float, Tween> item in items)
            {
                if (item.Key <= local)
                {
                    item.Value.Goto(local - item.Key);
                }
            }
        }

        internal override bool IsTargetLost()
        {
            if (base.IsTargetLost())
            {
                return true;
            }
            foreach (KeyValuePair<float, Tween> item in items)
            {
                if (item.Value.IsTargetLost())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
