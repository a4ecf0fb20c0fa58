// Stand-in for DOTween: a small replacement for its tweening of int and float values, driven by the
// stand-in engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

/// <summary>
/// Only two eases exist here; DOTween's Ease has many more, such as InQuad or InOutSine, and in
/// this stub every non-Linear ease is applied as OutQuad.
/// </summary>
public enum Ease
{
    Linear,
    OutQuad
}

public static class DOTween
{
    public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
    {
        float start = getter();
        return TweenRunner.Add(new Tweener(duration, t => setter(t >= 1 ? endValue : start + (endValue - start) * t)));
    }

    public static Tweener To(Func<int> getter, Action<int> setter, int endValue, float duration)
    {
        int start = getter();
        return TweenRunner.Add(new Tweener(duration, t => setter((int)Math.Round(start + (endValue - start) * t))));
    }
}

public class Tweener
{
    private readonly float duration;
    private readonly Action<float> apply;
    private float elapsed;
    private Ease ease = Ease.OutQuad;
    private Action onUpdate, onComplete;

    internal Tweener(float duration, Action<float> apply)
    {
        this.duration = duration;
        this.apply = apply;
    }

    public Tweener SetEase(Ease ease)
    {
        this.ease = ease;
        return this;
    }

    public Tweener OnUpdate(Action action)
    {
        onUpdate = action;
        return this;
    }

    public Tweener OnComplete(Action action)
    {
        onComplete = action;
        return this;
    }

    // Moves the tween on by deltaTime; true once it has completed.
    internal bool Advance(float deltaTime)
    {
        elapsed = Math.Min(elapsed + deltaTime, duration);
        float t = duration > 0 ? elapsed / duration : 1;
        apply(ease == Ease.Linear ? t : t * (2 - t));
        onUpdate?.Invoke();
        if (elapsed < duration) return false;
        onComplete?.Invoke();
        return true;
    }
}

internal class TweenRunner : MonoBehaviour
{
    private static readonly List<Tweener> tweens = new List<Tweener>();
    private static TweenRunner runner;

    internal static Tweener Add(Tweener tweener)
    {
        if (runner == null) runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
        tweens.Add(tweener);
        return tweener;
    }

    private void Update()
    {
        foreach (var tweener in tweens.ToArray())
        {
            if (tweener.Advance(Time.deltaTime)) tweens.Remove(tweener);
        }
    }
}
