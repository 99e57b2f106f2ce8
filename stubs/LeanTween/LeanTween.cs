// Stands in for LeanTween (global namespace): LeanTween.value/cancel, LTDescr.setEase/setOnComplete, LeanTweenType.
// Plain stand-in: tweens step with the frame loop (PlayerLoop.onFrame), pass a linearly moving value to the update
// callback (easing is ignored) and call the complete callback at the end. cancel stops without completing.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Easing curves.</summary>
public enum LeanTweenType
{
    easeInOutQuad
}

/// <summary>A running LeanTween tween.</summary>
public class LTDescr
{
    internal GameObject gameObject;
    internal Action<float> onUpdate;
    internal Action onComplete;
    internal float from;
    internal float to;
    internal float time;
    internal float elapsed;
    internal bool cancelled;

    /// <summary>Sets the easing (ignored here).</summary>
    public LTDescr setEase(LeanTweenType easeType)
    {
        return this;
    }

    /// <summary>Sets the callback for the end.</summary>
    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>Advances by dt; true when the tween is over.</summary>
    internal bool Step(float dt)
    {
        elapsed += dt;
        float t = elapsed < time ? elapsed / time : 1f;
        onUpdate(from + (to - from) * t);
        if (t < 1f)
        {
            return false;
        }
        cancelled = true;
        onComplete?.Invoke();
        return true;
    }
}

/// <summary>Creates tweens and steps them each frame.</summary>
public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        PlayerLoop.onFrame += Update;
    }

    /// <summary>How many tweens are running.</summary>
    public static int tweensRunning
    {
        get { return tweens.FindAll(t => !t.cancelled).Count; }
    }

    /// <summary>Tweens a float from from to to over time seconds, passing each value to callOnUpdate.</summary>
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        LTDescr tween = new LTDescr { gameObject = gameObject, onUpdate = callOnUpdate, from = from, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    /// <summary>Stops the tweens of gameObject without completing them.</summary>
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr tween in tweens)
        {
            if (ReferenceEquals(tween.gameObject, gameObject))
            {
                tween.cancelled = true;
            }
        }
    }

    private static void Update(float deltaTime)
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tween.cancelled && (tween.gameObject == null || tween.Step(deltaTime)))
            {
                tween.cancelled = true;
            }
        }
        tweens.RemoveAll(t => t.cancelled);
    }
}
