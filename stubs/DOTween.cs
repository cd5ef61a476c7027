// Stand-in for DOTween (DG.Tweening): tweens of the members the game's scripts call, advanced each
// frame in the engine's simulated time by an object of its own. Easing is linear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack, InBack }
    public enum LoopType { Restart, Yoyo }
    public delegate void TweenCallback();

    public class Tweener
    {
        internal UnityEngine.Object target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 start, end;
        internal float duration, delay, elapsed, shake;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool begun;
        internal TweenCallback onComplete;

        // Sets the given value at once and tweens back to the value the property had.
        public Tweener From()
        {
            start = end;
            end = getter();
            setter(start);
            begun = true;
            return this;
        }

        /// <summary>
        /// The ease is ignored and every tween is linear, unlike DOTween, which applies the chosen
        /// ease and defaults to OutQuad.
        /// </summary>
        public Tweener SetEase(Ease ease) { return this; }
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        /// <summary>
        /// A loop count of -1, which DOTween runs endlessly, makes duration * loops negative here,
        /// so the tween finishes on its first step.
        /// </summary>
        public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        // Advances the tween; true once it has reached its end.
        internal bool Step(float dt)
        {
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f)
                    return false;
                dt = -delay;
            }
            if (!begun)
            {
                start = getter();
                begun = true;
            }
            elapsed += dt;
            if (elapsed >= duration * loops)
            {
                Finish();
                return true;
            }
            int leg = (int)(elapsed / duration);
            float t = elapsed / duration - leg;
            if (loopType == LoopType.Yoyo && leg % 2 == 1)
                t = 1f - t;
            if (shake > 0f)
                setter(start + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * (shake * (1f - t)));
            else
                setter(start + (end - start) * t);
            return false;
        }

        internal void Finish()
        {
            if (!begun)
                start = getter();
            setter(shake > 0f || (loopType == LoopType.Yoyo && loops % 2 == 0) ? start : end);
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        static GameObject runner;
        static List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            if (runner == null)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]");
                runner.AddComponent<DOTweenComponent>();
                DontDestroyOnLoad(runner);
            }
            var t = new Tweener { target = target, getter = getter, setter = setter, end = end, duration = duration };
            tweens.Add(t);
            return t;
        }

        // Jumps the target's tweens to their end and runs their callbacks.
        internal static void Complete(UnityEngine.Object target)
        {
            foreach (Tweener t in tweens.Where(t => t.target == target).ToArray())
            {
                tweens.Remove(t);
                t.Finish();
                if (t.onComplete != null)
                    t.onComplete();
            }
        }

        // Stops the target's tweens where they are, without their callbacks.
        internal static void Kill(UnityEngine.Object target) { tweens.RemoveAll(t => t.target == target); }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (!tweens.Contains(t))
                    continue;
                // The tweens of a destroyed object stop.
                if (t.target == null)
                    tweens.Remove(t);
                else if (t.Step(Time.deltaTime))
                {
                    tweens.Remove(t);
                    if (t.onComplete != null)
                        t.onComplete();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Axis(Transform t, int axis, bool scale, float end, float duration)
        {
            Func<Vector3> get = () => scale ? t.localScale : t.position;
            return DOTweenComponent.Add(t, () => new Vector3(axis == 0 ? get().x : get().y, 0f), v =>
            {
                Vector3 p = get();
                if (axis == 0) p.x = v.x; else p.y = v.x;
                if (scale) t.localScale = p; else t.position = p;
            }, new Vector3(end, 0f), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return DOTweenComponent.Add(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) { return Axis(t, 0, true, endValue, duration); }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTweenComponent.Add(t, () => t.position, v => t.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration) { return Axis(t, 0, false, endValue, duration); }
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) { return Axis(t, 1, false, endValue, duration); }

        // Shakes about the start and ends where it began.
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            // vibrato, randomness and snapping are ignored. The offset is a random x and y within
            // strength that shrinks to zero over the duration, unlike DOTween, which uses those
            // arguments.
            Tweener tween = DOMove(t, t.position, duration);
            tween.shake = strength;
            return tween;
        }

        public static void DOComplete(this Transform t) { DOTweenComponent.Complete(t); }
        public static void DOKill(this Transform t) { DOTweenComponent.Kill(t); }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return DOTweenComponent.Add(g, () => new Vector3(g.color.a, 0f), v => g.color = new Color(g.color.r, g.color.g, g.color.b, v.x),
                new Vector3(endValue, 0f), duration);
        }

        public static Tweener DOFillAmount(this Image image, float endValue, float duration)
        {
            return DOTweenComponent.Add(image, () => new Vector3(image.fillAmount, 0f), v => image.fillAmount = v.x, new Vector3(endValue, 0f), duration);
        }
    }
}
