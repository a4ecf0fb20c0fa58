using System;
using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    public sealed class SpritePool
    {
        private readonly Dictionary<AssetID, Sprite> sprites = new Dictionary<AssetID, Sprite>();

        public void Load(AssetID id, Action<Sprite> complete)
        {
            if (sprites.TryGetValue(id, out var sprite))
            {
                complete(sprite);
                return;
            }
            AssetLoader.Load(id, asset =>
            {
                var loaded = asset as Sprite;
                if (loaded != null)
                {
                    sprites[id] = loaded;
                }
                complete(loaded);
            });
        }
    }
}
