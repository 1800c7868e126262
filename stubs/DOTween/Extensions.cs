// Stand-in for DOTween (DG.Tweening): the Transform shortcuts and the settings and control calls that the scripts chain on a tween.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = Vector3.zero, to = new Vector3(endValue, endValue, endValue);
            return Make(target, duration, () => from = target.localScale, e => target.localScale = Tween.Lerp(from, to, e));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return Make(target, duration, () => from = target.position, e => target.position = Snap(Tween.Lerp(from, endValue, e), snapping));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return Make(target, duration, () => from = target.position.x, e =>
            {
                Vector3 p = target.position;
                p.x = Snap(Tween.Lerp(from, endValue, e), snapping);
                target.position = p;
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return Make(target, duration, () => from = target.position.y, e =>
            {
                Vector3 p = target.position;
                p.y = Snap(Tween.Lerp(from, endValue, e), snapping);
                target.position = p;
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return Make(target, duration, () => from = target.localPosition, e => target.localPosition = Snap(Tween.Lerp(from, endValue, e), snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return Make(target, duration, () => from = target.localPosition.x, e =>
            {
                Vector3 p = target.localPosition;
                p.x = Snap(Tween.Lerp(from, endValue, e), snapping);
                target.localPosition = p;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return Make(target, duration, () => from = target.localPosition.y, e =>
            {
                Vector3 p = target.localPosition;
                p.y = Snap(Tween.Lerp(from, endValue, e), snapping);
                target.localPosition = p;
            });
        }

        /// <summary>The engine keeps rotations as Euler angles, so the angles turn as given, full turns included.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            // DOTween gives mode a default of RotateMode.Fast, which takes the shortest way round;
            // here mode must be passed and is ignored, so the Euler angles are always interpolated
            // directly.
            Vector3 from = Vector3.zero;
            return Make(target, duration, () => from = target.eulerAngles, e => target.eulerAngles = Tween.Lerp(from, endValue, e));
        }

        /// <summary>
        /// Shakes the local position in the plane: vibrato jumps, each turned about 180 degrees from the last
        /// (give or take randomness), fading from strength to nothing, and back on the start at the end.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping = false)
        {
            // DOTween gives strength, vibrato and randomness defaults (1, 10 and 90) and a fadeOut
            // switch; here all three must be passed and the shake always fades.
            Vector3 origin = Vector3.zero, offset = Vector3.zero;
            int step = -1;
            float angle = UnityEngine.Random.Range(0f, 360f);
            return Make(target, duration, () => origin = target.localPosition, e =>
            {
                if (e == 1f) { target.localPosition = origin; return; }
                int k = Mathf.Clamp((int)(e * vibrato), 0, Math.Max(vibrato - 1, 0));
                if (k != step)
                {
                    step = k;
                    angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                    float r = strength * (1f - k / (float)Math.Max(vibrato, 1));
                    float rad = angle * Mathf.PI / 180f;
                    offset = new Vector3(Mathf.Cos(rad) * r, Mathf.Sin(rad) * r, 0);
                }
                target.localPosition = Snap(origin + offset, snapping);
            });
        }

        static Tweener Make(Transform target, float duration, Action startup, Action<float> apply)
        {
            return DOTween.Add(new Tweener { target = target, duration = duration, startup = startup, apply = apply });
        }

        static float Snap(float v, bool snapping) { return snapping ? (float)Math.Round(v) : v; }
        static Vector3 Snap(Vector3 v, bool snapping) { return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v; }
    }

    /// <summary>
    /// SetLoops in this stub changes the loop count even on a tween that has already started, where
    /// DOTween ignores the call; its loopType is not stored, every loop restarting.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        /// <summary>loops -1 repeats for ever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t)
        {
            if (t != null) t.active = false;
        }

        /// <summary>Jumps to the end values and runs OnComplete; a tween that loops for ever is left alone.</summary>
        public static void Complete(this Tween t)
        {
            if (!t.active || t.loops < 0) return;
            t.Start();
            t.Finish();
        }

        public static bool IsPlaying(this Tween t) { return t.active; }
    }
}
