/*
 * Tweens a slider's value linearly with DOTween by animating a captured local and copying it into
 * the slider on each update.
 */
using System;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SliderExtensions
{
    public static void AddValueChangedListener(this Slider slider, UnityAction<float> call)
    {
        slider.onValueChanged.AddListener(call);
    }

    public static Tweener DoValueLiner(this Slider slider, float from, float to, float duration, Action complete, bool fromNow)
    {
        // With fromNow set, the from argument is ignored.
        if (fromNow) from = slider.value;
        Tweener result = DOTween.To(() => from, x => from = x, to, duration);
        result.SetEase(Ease.Linear);
        result.OnUpdate(() =>
         {
             // Unity's overloaded null check skips a destroyed slider while the tween keeps
             // running.
             if (null != slider)
                slider.value = from;
         });
        result.OnComplete(() =>
        {
            // The complete callback is optional.
            if (null != complete) complete();
        });
        return result;
    }
}
