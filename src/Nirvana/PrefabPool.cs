/*
 * One shared AssetPool of GameObject prefabs, through which GameObjectPool.SpawnAsset loads.
 */
using UnityEngine;

namespace Nirvana
{
    public sealed class PrefabPool : AssetPool<GameObject>
    {
        public static readonly PrefabPool Instance = new PrefabPool();
    }
}
