/*
 * GetOrAddComponent returns the object's existing component of a type or adds one; the Animator
 * ListenEvent uses it, so the first subscription creates the AnimatorEventDispatcher and later
 * ones share it.
 */
using System;
using UnityEngine;

namespace Nirvana
{
    public static class ComponentExtensions
    {
        public static T GetOrAddComponent<T>(this Component component) where T : Component
        {
            var found = component.GetComponent<T>();
            return found != null ? found : component.gameObject.AddComponent<T>();
        }

        public static SignalHandle ListenEvent(this Animator animator, string eventName, Action<string, AnimatorStateInfo> handler)
        {
            return animator.GetOrAddComponent<AnimatorEventDispatcher>().ListenEvent(eventName, handler);
        }
    }
}
