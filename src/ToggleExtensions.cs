/*
 * Extension methods that attach value-changed handlers to toggles and play UI sound "1" only when
 * the toggle turns on. Set replaces all handlers, Add appends and keeps one sound handler after
 * the new one, and the Silence variant appends without sound.
 */
using Nirvana;
using UnityEngine.Events;
using UnityEngine.UI;

public static class ToggleExtensions
{
    public static void AddValueChangedListener(this Toggle toggle, UnityAction<bool> call)
    {
        toggle.onValueChanged.AddListener(call);
        // Removing first prevents duplicate sound handlers on repeated calls.
        toggle.onValueChanged.RemoveListener(AddPlayVoiceListener);
        toggle.onValueChanged.AddListener(AddPlayVoiceListener);
    }

    public static void SetValueChangeListener(this Toggle toggle, UnityAction<bool> call)
    {
        toggle.onValueChanged.RemoveAllListeners();
        toggle.onValueChanged.AddListener(call);
        toggle.onValueChanged.AddListener(AddPlayVoiceListener);
    }

    public static void AddValueChangedListenerSilence(this Toggle toggle, UnityAction<bool> call)
    {
        toggle.onValueChanged.AddListener(call);
        // This also drops a sound handler added earlier, so the toggle is silent for all its
        // handlers.
        toggle.onValueChanged.RemoveListener(AddPlayVoiceListener);
    }

    public static void AddPlayVoiceListener(bool isOn)
    {
        // Turning off plays nothing.
        if (isOn) Singleton<UIAudioManager>.Instance.PlayAudio("1");
    }

    public static void RemoveValueChangeListener(this Toggle toggle, UnityAction<bool> call)
    {
        toggle.onValueChanged.RemoveListener(call);
    }
}
