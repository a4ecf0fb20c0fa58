/*
 * An AssetPool for Sprites, loading and keeping them by AssetID.
 */
using UnityEngine;

namespace Nirvana
{
    public sealed class SpritePool : AssetPool<Sprite>
    {
    }
}
