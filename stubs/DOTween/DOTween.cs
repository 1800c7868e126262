// Stand-in for DOTween (DG.Tweening): tweens that the engine's frame loop advances by Time.deltaTime and that end on their target values.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween defines many more eases; this stub knows only these four, and any other value falls
    /// to the OutQuad curve in Evaluate.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutBack, OutBounce }

    /// <summary>
    /// Restart is the only loop type here; DOTween also has Yoyo and Incremental.
    /// </summary>
    public enum LoopType { Restart }

    /// <summary>
    /// DOTween also offers Fast, WorldAxisAdd and LocalAxisAdd; with only FastBeyond360 here, every
    /// rotation turns through the angles as given.
    /// </summary>
    public enum RotateMode { FastBeyond360 }

    public delegate void TweenCallback();
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T pNewValue);

    public class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1, completedLoops;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete, onUpdate;
        internal UnityEngine.Object target;
        internal bool active = true, started;
        // startup reads the start value on the first update; apply sets the value for an eased
        // position (exactly 1 at the end, where it sets the end value itself).
        internal Action startup;
        internal Action<float> apply;

        internal void Step(float dt)
        {
            Start();
            elapsed += dt;
            while (active)
            {
                if (elapsed < duration)
                {
                    apply(Evaluate(ease, elapsed / duration));
                    onUpdate?.Invoke();
                    return;
                }
                completedLoops++;
                if ((loops >= 0 && completedLoops >= loops) || (loops < 0 && duration <= 0))
                {
                    if (loops >= 0) { Finish(); return; }
                    apply(1f);
                    onUpdate?.Invoke();
                    return;
                }
                elapsed -= duration;
            }
        }

        internal void Start()
        {
            if (started) return;
            started = true;
            startup?.Invoke();
        }

        internal void Finish()
        {
            apply(1f);
            onUpdate?.Invoke();
            active = false;
            onComplete?.Invoke();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default: return -t * (t - 2);
            }
        }

        internal static float Lerp(float a, float b, float e) { return e == 1f ? b : a + (b - a) * e; }
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float e) { return e == 1f ? b : a + (b - a) * e; }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        /// <summary>Tweens an int from what the getter gives to endValue (rounded at each step).</summary>
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            var t = new Tweener { duration = duration };
            t.startup = () => from = getter();
            t.apply = e => setter((int)Math.Round(Tween.Lerp(from, endValue, e)));
            return Add(t);
        }

        /// <summary>Tweens a float with no getter, from startValue to endValue.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            var t = new Tweener { duration = duration };
            t.apply = e => setter(Tween.Lerp(startValue, endValue, e));
            return Add(t);
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (driver == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                // A tween whose target was destroyed is killed quietly.
                if (!ReferenceEquals(t.target, null) && t.target == null) { t.active = false; continue; }
                try { t.Step(dt); }
                catch (Exception e) { t.active = false; Engine.Report(e); }
            }
            tweens.RemoveAll(t => !t.active);
        }
    }

    /// <summary>The behaviour on the hidden "[DOTween]" object that drives every tween.</summary>
    class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }
}
