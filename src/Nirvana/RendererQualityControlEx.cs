/*
 * Replaces a renderer's whole shared material array according to the global quality level, keeping
 * the array it started with as the fallback. Awake records that array, subscribes to quality
 * changes and applies the current level immediately. OnDestroy unsubscribes through the saved list
 * node and clears it.
 */
using UnityEngine;

namespace Nirvana
{
    [RequireComponent(typeof(Renderer))]
    public class RendererQualityControlEx : MonoBehaviour
    {
        [SerializeField]
        private Material[] lowMaterials;

        [SerializeField]
        private Material[] middleMaterials;

        [SerializeField]
        private Material[] highMaterials;

        private Renderer mRenderer;

        private Material[] mOriginMaterials;

        private System.Collections.Generic.LinkedListNode<System.Action> onQualityChangedNode;


        private void Awake()
        {
            mRenderer = GetComponent<Renderer>();
            mOriginMaterials = mRenderer.sharedMaterials;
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
            // Unmatched levels leave the materials as they are.
            switch (QualityConfig.QualityLevel)
            {
                case QualityConfig.low:
                    // An empty array counts as unset, so a level with nothing assigned restores
                    // the original array rather than leaving the renderer with no materials.
                    mRenderer.sharedMaterials = lowMaterials != null && lowMaterials.Length > 0 ? lowMaterials : mOriginMaterials;
                    break;

                case QualityConfig.middle:
                    mRenderer.sharedMaterials = middleMaterials != null && middleMaterials.Length > 0 ? middleMaterials : mOriginMaterials;
                    break;

                case QualityConfig.high:
                    mRenderer.sharedMaterials = highMaterials != null && highMaterials.Length > 0 ? highMaterials : mOriginMaterials;
                    break;

            }
        }
    }

}
