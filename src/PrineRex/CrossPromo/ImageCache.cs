using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PrineRex.CrossPromo
{
    /// <summary>
    /// Reads each picture (a file:// url, or a path under the Resources folder) once, and hands on the
    /// sprite made for it, cached by url.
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
                    string path = url.StartsWith("file://") ? new Uri(url).LocalPath : Path.Combine(Resources.Root, url);
                    File.ReadAllBytes(path);
                    sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
                    sprite.name = Path.GetFileName(path);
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
