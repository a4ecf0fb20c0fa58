/*
 * Adds Image extension methods that request a sprite by bundle and asset name from the shared
 * SpritePool singleton and assign it once the load callback delivers it.
 */
using UnityEngine.UI;
using Nirvana;
using System;

public static class ImageExtensions
{
    /// <summary>
    /// 为图片加载图片
    /// </summary>
    /// <param name="image">图片</param>
    /// <param name="bundleName">AB名</param>
    /// <param name="spriteName">图片资源名</param>
    /// <param name="complete">加载完成回调</param>
    public static void LoadSprite(this Image image, string bundleName,
        string spriteName, Action complete)
    {
        AssetID id = new AssetID(bundleName, spriteName);
        Singleton<SpritePool>.Instance.Load(id, (sprite) =>
        {
            // The load may finish later, after the image was destroyed; a null sprite or image
            // leaves the image untouched and, in this overload, also skips the completion
            // callback.
            if (null != sprite && null != image)
            {
                image.sprite = sprite;
                if (null != complete)
                {
                    complete();
                }
            }
        });
    }

    /// <summary>
    /// 为图片加载图片
    /// </summary>
    /// <param name="image">图片</param>
    /// <param name="bundleName">AB名</param>
    /// <param name="spriteName">图片资源名</param>
    public static void LoadSprite(this Image image, string bundleName,
        string spriteName)
    {
        AssetID id = new AssetID(bundleName, spriteName);
        Singleton<SpritePool>.Instance.Load(id, (sprite) =>
        {
            if (null != sprite && null != image)
            {
                image.sprite = sprite;
            }
        });
    }
}
