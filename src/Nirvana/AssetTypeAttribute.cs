/*
 * An attribute that carries one Type, given to the constructor and read back through AssetType.
 */
using System;

namespace Nirvana
{
    public sealed class AssetTypeAttribute : Attribute
    {
        public AssetTypeAttribute(Type assetType)
        {
            AssetType = assetType;
        }

        public Type AssetType { get; }
    }
}
