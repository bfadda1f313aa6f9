/*
 * Stand-in for UnityEngine.Resources. Load returns an asset a host registered under the path
 * (a registered GameObject becomes a prefab asset, see GameObject), else loads a file under
 * Resources/ beside the program: .csv/.html/.txt as TextAsset, .png/.jpg as Texture2D.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        // Stand-in only: a host registers a prefab or asset under a Resources path.
        public static void Register(string path, Object asset)
        {
            GameObject go = asset as GameObject ?? (asset as Component)?.gameObject;
            if ((object)go != null)
                go.MakeAsset(true);
            s_assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (!s_assets.TryGetValue(path, out Object asset) || asset == null)
                s_assets[path] = asset = LoadFile(path);
            return asset as T ?? (asset as GameObject)?.GetComponent<T>();
        }

        private static Object LoadFile(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            switch (file == null ? "" : Path.GetExtension(file).ToLowerInvariant())
            {
                case ".csv":
                case ".html":
                case ".txt":
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                case ".png":
                case ".jpg":
                    var texture = new Texture2D(1, 1, TextureFormat.RGBA32, false) { name = Path.GetFileName(path) };
                    return texture.LoadImage(File.ReadAllBytes(file)) ? texture : null;
            }
            return null;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Object.s_live.OfType<T>().ToArray();
        }
    }
}
