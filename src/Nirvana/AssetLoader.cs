using System;
using System.Collections;
using UnityEngine;

namespace Nirvana
{
    /// <summary>
    /// The one way Nirvana loads an asset: Resources at "bundle/asset", arriving on a later frame.
    /// </summary>
    public static class AssetLoader
    {
        public static void Load(AssetID id, Action<UnityEngine.Object> complete)
        {
            Scheduler.RunCoroutine(LoadAsync(id, complete));
        }

        private static IEnumerator LoadAsync(AssetID id, Action<UnityEngine.Object> complete)
        {
            var request = Resources.LoadAsync(id.BundleName + "/" + id.AssetName);
            yield return request;
            complete(request.asset);
        }
    }
}
