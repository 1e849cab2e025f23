// Stand-in for DOTween (DG.Tweening): the DOTween entry point and its enums. Tweens really run:
// they move their value over the engine stand-in's simulated time (Time.deltaTime, advanced by a
// hidden component on a DontDestroyOnLoad GameObject) and then call OnComplete.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd
    }

    public static class DOTween
    {
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            TweenManager.EnsureComponent();
        }

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            TweenManager.Add(sequence);
            return sequence;
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return TweenManager.Add(new ValueTweener<Vector3>(null, getter, setter, endValue, duration, TweenMath.Vector3Ops));
        }
    }
}
