/*
 * Turns Behaviours on or off, or activates and deactivates GameObjects, according to the current
 * QualityConfig quality level. Awake subscribes OnQualityLevelChanged and keeps the returned list
 * node, and OnDestroy uses that node to unsubscribe. OnEnable applies the current level directly.
 * Each item's boolean array is indexed by quality level.
 */
namespace Nirvana
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class QualityControl : MonoBehaviour
    {
        [SerializeField, Tooltip("The quality control items.")]
        private ControlItem[] controls;

        private LinkedListNode<Action> onQualityChangedNode;

        [Serializable]
        public struct ControlItem
        {
            public UnityEngine.Object Target;
            /// <summary>
            /// Index is the quality level; a level at or beyond the array length counts as
            /// disabled, so with 3 entries level 3 turns the target off.
            /// </summary>
            public bool[] EnabledLevels;
        }

        private void Awake()
        {
            // The node is kept because unsubscribing needs it.
            onQualityChangedNode = QualityConfig.ListenQualityChanged(OnQualityLevelChanged);
        }

        private void OnDestroy()
        {
            if (onQualityChangedNode != null)
            {
                QualityConfig.UnlistenQualtiy(onQualityChangedNode);
                // Cleared after removal so the listener is never removed twice.
                onQualityChangedNode = null;
            }
        }

        private void OnEnable()
        {
            OnQualityLevelChanged();
        }

        private void OnQualityLevelChanged()
        {
            var qualityLevel = QualityConfig.QualityLevel;
            foreach (var control in this.controls)
            {
                var enabled = false;
                if (qualityLevel < control.EnabledLevels.Length)
                {
                    enabled = control.EnabledLevels[qualityLevel];
                }
                if (control.Target != null)
                {
                    // A Behaviour gets its enabled flag set, and a GameObject gets activated or
                    // deactivated. Any other object type is left unchanged.
                    var behaviour = control.Target as Behaviour;
                    if (behaviour != null)
                    {
                        behaviour.enabled = enabled;
                    }
                    else
                    {
                        var gameObject = control.Target as GameObject;
                        if (gameObject != null)
                        {
                            gameObject.SetActive(enabled);
                        }
                    }
                }
            }
        }
    }
}
