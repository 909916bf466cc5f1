using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LoveDance.Client.Common;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// Loads item icons from data/icons; each texture stays under its key until it is released.
    /// </summary>
    public static class IconLoader
    {
        internal static Dictionary<string, Texture> s_Textures = new Dictionary<string, Texture>();
        static MonoBehaviour s_Runner;

        /// <summary>
        /// Calls back on a later frame with the key of the loaded texture.
        /// </summary>
        public static void LoadTextureAsync(string name, Callback<string> callback)
        {
            if (s_Runner == null)
            {
                s_Runner = new GameObject("IconLoader").AddComponent<MonoBehaviour>();
            }
            s_Runner.StartCoroutine(Load(name, callback));
        }

        static IEnumerator Load(string name, Callback<string> callback)
        {
            yield return null;
            string path = Path.Combine(AppContext.BaseDirectory, "data", "icons", name + ".png");
            s_Textures[name] = File.Exists(path) ? new Texture(path) : null;
            callback(name);
        }

        public static Texture GetTexture(string key)
        {
            Texture texture;
            s_Textures.TryGetValue(key, out texture);
            return texture;
        }
    }

    public static class ExtraLoader
    {
        public static void ReleaseExtraTexture(string key)
        {
            IconLoader.s_Textures.Remove(key);
        }
    }
}
