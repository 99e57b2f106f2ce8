// Stands in for DOTween (DG.Tweening): the tween calls src makes (DOTween.To, DOLocalMove, DOShakePosition, DOFade,
// DOKill, OnStart/OnComplete) and LoopType. Plain stand-in: tweens step with the frame loop (PlayerLoop.onFrame) and
// move their value linearly over the duration (easing, snapping and vibrato are ignored); OnStart is called on the
// first step and OnComplete at the end. A tween whose target object was destroyed is dropped; one that throws is
// logged and killed.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>A tween callback.</summary>
    public delegate void TweenCallback();

    /// <summary>Sets the tweened value.</summary>
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>How a looping tween restarts.</summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    /// <summary>A running tween.</summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        internal bool started;
        internal bool killed;
        internal System.Action begin;
        internal System.Action<float> apply;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;

        /// <summary>Advances by dt; true when the tween is over.</summary>
        internal bool Step(float dt)
        {
            if (target is Object o && o == null)
            {
                return true;
            }
            if (!started)
            {
                started = true;
                begin?.Invoke();
                onStart?.Invoke();
            }
            elapsed += dt;
            if (elapsed < duration)
            {
                apply(elapsed / duration);
                return false;
            }
            Complete();
            return true;
        }

        /// <summary>Jumps to the end value and calls OnComplete.</summary>
        internal void Complete()
        {
            if (!started)
            {
                started = true;
                begin?.Invoke();
            }
            apply(1f);
            killed = true;
            onComplete?.Invoke();
        }
    }

    /// <summary>A tween of one value.</summary>
    public class Tweener : Tween
    {
    }

    /// <summary>Creates tweens and steps them each frame.</summary>
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            PlayerLoop.onFrame += Update;
        }

        /// <summary>Tweens a float from startValue to endValue, passing each value to setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Play(null, duration, null, t => setter(startValue + (endValue - startValue) * t));
        }

        /// <summary>How many tweens are running.</summary>
        public static int TotalPlayingTweens()
        {
            return tweens.FindAll(t => !t.killed).Count;
        }

        /// <summary>Starts a tween: begin runs on the first step, apply gets the fraction 0..1.</summary>
        internal static Tweener Play(object target, float duration, System.Action begin, System.Action<float> apply)
        {
            Tweener tween = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Kills the tweens of target (completing them first if asked); returns how many.</summary>
        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed || !ReferenceEquals(tween.target, target))
                {
                    continue;
                }
                count++;
                if (complete)
                {
                    tween.Complete();
                }
                tween.killed = true;
            }
            return count;
        }

        private static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                try
                {
                    if (!tween.killed && tween.Step(deltaTime))
                    {
                        tween.killed = true;
                    }
                }
                catch (System.Exception e)
                {
                    // As DOTween's safe mode: the failing tween is logged and killed, the others go on.
                    tween.killed = true;
                    Debug.Exception(e, "DOTween");
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    /// <summary>Callback settings of a tween.</summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>Sets the callback for the first step.</summary>
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        /// <summary>Sets the callback for the end.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    /// <summary>Tween shortcuts on Unity objects.</summary>
    public static class ShortcutExtensions
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>Moves localPosition to endValue.</summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = default(Vector3);
            return DOTween.Play(target, duration, () => from = target.localPosition, t => target.localPosition = new Vector3(from.x + (endValue.x - from.x) * t, from.y + (endValue.y - from.y) * t, from.z + (endValue.z - from.z) * t));
        }

        /// <summary>Shakes localPosition by up to strength (fading out if asked) and puts it back at the end.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 from = default(Vector3);
            return DOTween.Play(target, duration, () => from = target.localPosition, t =>
            {
                float k = t >= 1f ? 0f : fadeOut ? 1f - t : 1f;
                target.localPosition = new Vector3(from.x + strength.x * k * (float)(random.NextDouble() * 2 - 1), from.y + strength.y * k * (float)(random.NextDouble() * 2 - 1), from.z + strength.z * k * (float)(random.NextDouble() * 2 - 1));
            });
        }

        /// <summary>Kills the tweens started on target, completing them if asked; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }

    /// <summary>Tween shortcuts on UI objects.</summary>
    public static class DOTweenModuleUI
    {
        /// <summary>Fades alpha to endValue.</summary>
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Play(target, duration, () => from = target.alpha, t => target.alpha = from + (endValue - from) * t);
        }
    }
}
