/*
 * Names an asset by bundle and asset name; IsEmpty is true if either is null or empty, and
 * ToString gives "bundle:asset", as in "effects:spark".
 */
namespace Nirvana
{
    [System.Serializable]
    public struct AssetID
    {
        public string BundleName;
        public string AssetName;

        public AssetID(string bundleName, string assetName)
        {
            BundleName = bundleName;
            AssetName = assetName;
        }

        public bool IsEmpty => string.IsNullOrEmpty(BundleName) || string.IsNullOrEmpty(AssetName);

        public override string ToString() => BundleName + ":" + AssetName;
    }
}
