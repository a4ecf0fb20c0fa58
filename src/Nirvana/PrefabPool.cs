using System;
using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    public sealed class PrefabPool
    {
        public static readonly PrefabPool Instance = new PrefabPool();

        private readonly Dictionary<AssetID, GameObject> prefabs = new Dictionary<AssetID, GameObject>();

        public void Load(AssetID id, Action<GameObject> complete = null)
        {
            if (prefabs.TryGetValue(id, out var prefab))
            {
                complete?.Invoke(prefab);
                return;
            }
            AssetLoader.Load(id, asset =>
            {
                var loaded = asset as GameObject;
                if (loaded != null)
                {
                    prefabs[id] = loaded;
                }
                complete?.Invoke(loaded);
            });
        }
    }
}
