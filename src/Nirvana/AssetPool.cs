using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    /// <summary>
    /// The one way Nirvana loads an asset: Resources at "bundle/asset", arriving on a later frame;
    /// loaded assets are kept, and a later load of the same id uses the kept one.
    /// </summary>
    public class AssetPool<T> where T : UnityEngine.Object
    {
        private readonly Dictionary<AssetID, T> assets = new Dictionary<AssetID, T>();

        public void Load(AssetID id, Action<T> complete = null)
        {
            if (assets.TryGetValue(id, out var asset))
            {
                complete?.Invoke(asset);
                return;
            }
            Scheduler.RunCoroutine(LoadAsync(id, complete));
        }

        private IEnumerator LoadAsync(AssetID id, Action<T> complete)
        {
            var request = Resources.LoadAsync(id.BundleName + "/" + id.AssetName);
            yield return request;
            var loaded = request.asset as T;
            if (loaded != null)
            {
                assets[id] = loaded;
            }
            complete?.Invoke(loaded);
        }
    }
}
