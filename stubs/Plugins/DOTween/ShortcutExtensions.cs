// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions and the UI ones):
// the DO* methods on Transform, RectTransform and Graphic that the client calls, and DOKill /
// DORewind / DORestart on a component. Each tween takes the component as its target.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Transform

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            // Here snapping is ignored, so values are never rounded, while in DOTween true rounds
            // the tweened values to whole numbers; the same holds for every snapping argument
            // below.
            return TweenManager.Add(new ValueTweener<Vector3>(target, () => target.position, v => target.position = v, endValue, duration, TweenMath.Vector3Ops));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Add(new ValueTweener<float>(target, () => target.position.x, v =>
            {
                Vector3 p = target.position;
                p.x = v;
                target.position = p;
            }, endValue, duration, TweenMath.FloatOps));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Add(new ValueTweener<float>(target, () => target.position.y, v =>
            {
                Vector3 p = target.position;
                p.y = v;
                target.position = p;
            }, endValue, duration, TweenMath.FloatOps));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(new ValueTweener<Vector3>(target, () => target.localScale, v => target.localScale = v, endValue, duration, TweenMath.Vector3Ops));
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return TweenManager.Add(new ValueTweener<float>(target, () => target.localScale.x, v =>
            {
                Vector3 s = target.localScale;
                s.x = v;
                target.localScale = s;
            }, endValue, duration, TweenMath.FloatOps));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return TweenManager.Add(new ValueTweener<float>(target, () => target.localScale.y, v =>
            {
                Vector3 s = target.localScale;
                s.y = v;
                target.localScale = s;
            }, endValue, duration, TweenMath.FloatOps));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode is ignored, and the Euler angles read from rotation are tweened one
            // component at a time, so a turn can take the long way round; DOTween's default Fast
            // mode takes the shortest route.
            return TweenManager.Add(new ValueTweener<Vector3>(target, () => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration, TweenMath.Vector3Ops));
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            return TweenManager.Add(new PunchTweener(target, () => target.localPosition, v => target.localPosition = v, punch, duration, vibrato, elasticity));
        }

        // RectTransform

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Add(new ValueTweener<Vector2>(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, TweenMath.Vector2Ops));
        }

        public static Sequence DOJumpAnchorPos(this RectTransform target, Vector2 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Sequence sequence = DOTween.Sequence();
            sequence.target = target;
            sequence.Append(new JumpTweener(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, jumpPower, numJumps, duration));
            return sequence;
        }

        // Graphic (Image, Text...)

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return TweenManager.Add(new ValueTweener<Color>(target, () => target.color, v => target.color = v, endValue, duration, TweenMath.ColorOps));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return TweenManager.Add(new ValueTweener<float>(target, () => target.color.a, v =>
            {
                Color c = target.color;
                c.a = v;
                target.color = c;
            }, endValue, duration, TweenMath.FloatOps));
        }

        // Adds its change to the colour, so that several blendable tweens on one target combine.
        public static Tweener DOBlendableColor(this Graphic target, Color endValue, float duration)
        {
            Color applied = new Color(0f, 0f, 0f, 0f);
            var tweener = new ValueTweener<Color>(target, () => applied, v =>
            {
                target.color += v - applied;
                applied = v;
            }, endValue, duration, TweenMath.ColorOps);
            tweener.endAtStartup = () => applied + (endValue - target.color);
            return TweenManager.Add(tweener);
        }

        // Component

        public static int DOKill(this Component target, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in TweenManager.ByTarget(target))
            {
                if (complete && t.loops >= 0)
                {
                    t.Goto(t.FullDuration);
                }
                TweenManager.Kill(t);
                count++;
            }
            return count;
        }

        public static int DORewind(this Component target, bool includeDelay = true)
        {
            int count = 0;
            foreach (Tween t in TweenManager.ByTarget(target))
            {
                t.Rewind();
                t.isPlaying = false;
                count++;
            }
            return count;
        }

        public static int DORestart(this Component target, bool includeDelay = true)
        {
            int count = 0;
            foreach (Tween t in TweenManager.ByTarget(target))
            {
                t.Rewind();
                t.isPlaying = true;
                count++;
            }
            return count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return t.SetLoops(loops, t.loopType);
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            // Loops are set here even on a tween that has already run, whereas DOTween ignores
            // SetLoops once a tween has started.
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.isRelative = isRelative;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            t.isPlaying = true;
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete && t.loops >= 0)
            {
                t.Goto(t.FullDuration);
            }
            TweenManager.Kill(t);
        }
    }
}
