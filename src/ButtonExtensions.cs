/*
 * Extension methods that attach click handlers to Unity buttons so that a click also plays UI
 * sound "1" through the UIAudioManager singleton. SetClickListener replaces every existing
 * handler, while AddClickListener appends to them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using Nirvana;

public static class ButtonExtensions
{
      public static void SetClickListener(this Button button, UnityAction call)
      {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(call);
            button.onClick.AddListener(AddPlayVoiceListener);
      }

      public static void AddClickListener(this Button button, UnityAction call)
      {
            button.onClick.AddListener(call);
            // Removing before adding keeps repeated calls from stacking sound handlers and moves
            // the sound after the new call.
            button.onClick.RemoveListener(AddPlayVoiceListener);
            button.onClick.AddListener(AddPlayVoiceListener);
      }

      public static void AddPlayVoiceListener()
      {
            Singleton<UIAudioManager>.Instance.PlayAudio("1");
      }

      /// <summary>
      /// The sound handler stays attached.
      /// </summary>
      public static void RemoveClickListener(this Button button, UnityAction call)
      {
            button.onClick.RemoveListener(call);
      }
}
