/*
 * Swaps a renderer's shared material to match the global quality level, falling back to the
 * material it started with when no material is set for that level. Awake captures the original,
 * subscribes to quality changes and applies the current level at once. OnDestroy removes the
 * subscription through the stored list node.
 */
using UnityEngine;

namespace Nirvana
{
    [RequireComponent(typeof(Renderer))]
    public class RendererQualityControl : MonoBehaviour
    {
        [SerializeField]
        private Material lowMaterial;

        [SerializeField]
        private Material middleMaterial;

        [SerializeField]
        private Material highMaterial;

        private Renderer mRenderer;

        private Material mOriginMaterial;

        private System.Collections.Generic.LinkedListNode<System.Action> onQualityChangedNode;


        private void Awake()
        {
            mRenderer = GetComponent<Renderer>();
            // Captured once before any swap, so every fallback restores the authored material.
            mOriginMaterial = mRenderer.sharedMaterial;
            onQualityChangedNode = QualityConfig.ListenQualityChanged(OnQualityLevelChanged);
            OnQualityLevelChanged();
        }

        private void OnDestroy()
        {
            if (null != onQualityChangedNode)
            {
                QualityConfig.UnlistenQualtiy(onQualityChangedNode);
                onQualityChangedNode = null;
            }
        }

        private void OnQualityLevelChanged()
        {
            // A level other than these three leaves the material unchanged.
            switch (QualityConfig.QualityLevel)
            {
                case QualityConfig.low:
                    mRenderer.sharedMaterial = lowMaterial != null ? lowMaterial : mOriginMaterial;
                    break;

                case QualityConfig.middle:
                    mRenderer.sharedMaterial = middleMaterial != null ? middleMaterial : mOriginMaterial;
                    break;

                case QualityConfig.high:
                    mRenderer.sharedMaterial = highMaterial != null ? highMaterial : mOriginMaterial;
                    break;
            }
        }
    }
}
