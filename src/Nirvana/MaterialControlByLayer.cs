/*
 * Swaps the renderer's materials to match the GameObject's current layer. Start caches the
 * materials the renderer begins with and applies the layer mapping once. Update then checks the
 * layer every frame and calls ChangeMaterial only when it differs from the last applied layer.
 * ChangeMaterial looks up the configured entry for that layer and falls back to the cached
 * materials when none matches.
 */
namespace Nirvana
{
    using System;
    using UnityEngine;

    [RequireComponent(typeof(Renderer))]
    public class MaterialControlByLayer : MonoBehaviour
    {
        [SerializeField]
        private Data[] datas;

        private Material[] originMaterials;
        private Renderer rder;
        private int oldLayer;

        [Serializable]
        private struct Data
        {
            public LayerMask layer;
            public Material[] materials;
        }

        private void Start()
        {
            rder = GetComponent<Renderer>();
            if (rder == null)
            {
                Debug.LogError("MaterialControlByLayer require renderer component");
                DestroyImmediate(this);
                return;
            }
            // Cached before any swap, so a layer with no entry can get the starting materials
            // back.
            this.originMaterials = rder.materials;
            ChangeMaterial();
        }

        private void Update()
        {
            if (oldLayer == gameObject.layer)
            {
                return;
            }
            ChangeMaterial();
        }

        private bool TryGetValue(int layer, out Material[] outMaterials)
        {
            foreach (var data in this.datas)
            {
                // A mask matches only if it holds exactly this one layer; for layer 8 it must be
                // 256, so a mask of layers 8 and 9 (768) never matches. The first matching entry
                // in the array wins.
                if (data.layer.value == (1 << layer))
                {
                    outMaterials = data.materials;
                    return true;
                }
            }
            outMaterials = null;
            return false;
        }

        private void ChangeMaterial()
        {
            // Recorded before the lookup, so Update skips further calls until the layer changes
            // again.
            oldLayer = gameObject.layer;
            Material[] outMaterials;
            if (!TryGetValue(this.oldLayer, out outMaterials))
            {
                rder.materials = this.originMaterials;
            }
            else
            {
                rder.materials = outMaterials;
            }
        }
    }
}
