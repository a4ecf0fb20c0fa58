using System;
using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    /// <summary>
    /// Receives the animation events of the clips, whose string parameter is "name" or "name/param",
    /// and calls the listeners of that name with the param.
    /// </summary>
    public class AnimatorEventDispatcher : MonoBehaviour
    {
        private readonly Dictionary<string, Action<string, AnimatorStateInfo>> listeners = new Dictionary<string, Action<string, AnimatorStateInfo>>();

        public SignalHandle ListenEvent(string eventName, Action<string, AnimatorStateInfo> handler)
        {
            listeners.TryGetValue(eventName, out var current);
            listeners[eventName] = current + handler;
            return new SignalHandle(() => listeners[eventName] -= handler);
        }

        public void OnAnimatorEvent(AnimationEvent animationEvent)
        {
            var parts = animationEvent.stringParameter.Split('/', 2);
            if (listeners.TryGetValue(parts[0], out var handler))
            {
                handler?.Invoke(parts.Length > 1 ? parts[1] : string.Empty, animationEvent.animatorStateInfo);
            }
        }
    }
}
