// Stand-in for DOTween (DG.Tweening): the tween manager and Tweener, stepped once per frame by the
// engine's frame loop in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only these five eases exist in this stub; DOTween offers many more, such as InSine or
    /// OutBounce.
    /// </summary>
    public enum Ease { Linear, OutQuad, InOutQuad, InOutQuint, OutExpo }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Full3D }

    public enum ScrambleMode { None }

    public delegate void TweenCallback();

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        static DOTween()
        {
            EngineHost.TweenStep += Update;
            EngineHost.Resetting += KillAll;
        }

        static void KillAll()
        {
            foreach (Tweener t in tweens.ToArray())
                t.Kill();
        }

        internal static void Kill(UnityEngine.Object target)
        {
            foreach (Tweener t in tweens.ToArray())
                if (ReferenceEquals(t.target, target))
                    t.Kill();
        }

        internal static Tweener To<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T from = default(T);
            Tweener t = new Tweener(target, duration, () => from = getter(), p => setter(p >= 1 ? endValue : lerp(from, endValue, p)));
            tweens.Add(t);
            return t;
        }

        internal static void Remove(Tweener t)
        {
            tweens.Remove(t);
        }

        static void Update(float deltaTime)
        {
            foreach (Tweener t in tweens.ToArray())
                if (t.IsActive())
                    t.Step(deltaTime);
        }
    }

    public class Tweener
    {
        internal readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action begin;
        readonly Action<float> apply;
        float delay, elapsed;
        bool started, done, active = true, autoKill = true;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;
        Vector3? lookAt;

        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tweener SetAutoKill(bool autoKillOnCompletion = true)
        {
            autoKill = autoKillOnCompletion;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tweener SetLookAt(Vector3 lookAtPosition)
        {
            lookAt = lookAtPosition;
            return this;
        }

        public bool IsActive()
        {
            return active;
        }

        public void Kill()
        {
            active = false;
            DOTween.Remove(this);
        }

        internal void Step(float deltaTime)
        {
            if (!target)
            {
                Kill();
                return;
            }
            if (done)
                return;
            if (delay > 0)
            {
                delay -= deltaTime;
                if (delay > 0)
                    return;
                deltaTime = -delay;
            }
            if (!started)
            {
                started = true;
                begin();
            }
            elapsed += deltaTime;
            float x = duration > 0 ? elapsed / duration : 1;
            apply(x >= 1 ? 1 : Evaluate(x));
            if (lookAt.HasValue)
                ((Transform)target).LookAt(lookAt.Value);
            if (x < 1)
                return;
            done = true;
            if (autoKill)
                Kill();
            if (onComplete != null)
                onComplete();
        }

        float Evaluate(float x)
        {
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InOutQuad: return x < 0.5f ? 2 * x * x : 1 - (2 - 2 * x) * (2 - 2 * x) / 2;
                case Ease.InOutQuint: return x < 0.5f ? 16 * x * x * x * x * x : 1 - (float)Math.Pow(2 - 2 * x, 5) / 2;
                case Ease.OutExpo: return 1 - (float)Math.Pow(2, -10 * x);
                default: return 1 - (1 - x) * (1 - x);
            }
        }
    }
}
