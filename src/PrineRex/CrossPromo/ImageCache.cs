using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PrineRex.CrossPromo
{
    /// <summary>
    /// Reads each picture (a path under the Resources folder) once, and hands on the sprite made
    /// from it, cached by url.
    /// </summary>
    public static class ImageCache
    {
        private static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        /// <summary>
        /// A picture that cannot be read logs a warning and never calls onLoaded.
        /// </summary>
        public static void Load(string url, Action<Sprite> onLoaded)
        {
            Sprite sprite;
            if (!sprites.TryGetValue(url, out sprite))
            {
                try
                {
                    Texture2D texture = new Texture2D(2, 2);
                    if (!texture.LoadImage(File.ReadAllBytes(Path.Combine(Resources.Root, url))))
                    {
                        throw new InvalidDataException("not an image");
                    }
                    sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                }
                catch (Exception e)
                {
                    Debug.LogWarning("[ImageCache] Cannot load " + url + ": " + e.Message);
                    return;
                }
                sprites[url] = sprite;
            }
            onLoaded(sprite);
        }
    }
}
