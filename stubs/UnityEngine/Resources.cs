// Stand-in for UnityEngine: Resources.Load (text assets read from <app>/Resources; prefabs, sprites, textures and clips are placeholders).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>
        /// A TextAsset comes from the file under Resources (any extension), else null. A prefab (GameObject or a
        /// component of it) is a placeholder named after the path's last segment, with the components that
        /// UnityPlayer.Prefab registered. Sprites, textures and clips are blank ones named after the path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object cached;
            if (s_cache.TryGetValue(key, out cached) && cached != null) return cached;

            string name = path.Substring(path.LastIndexOf('/') + 1);
            Type type = systemTypeInstance;
            Object result = null;
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(path);
                if (file != null) result = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
                else if (type == typeof(Object)) result = LoadPrefab(path, name);
            }
            else if (type == typeof(GameObject))
            {
                // Any path yields a prefab in this stub, even one with no registered components;
                // Unity returns null when no asset exists at the path.
                result = LoadPrefab(path, name);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                result = LoadPrefab(path, name).GetComponent(type);
            }
            else if (type == typeof(Sprite))
            {
                // Any path gives a blank 100x100 sprite, texture or clip in this stub; Unity
                // returns null when nothing is stored at that path.
                Texture2D tex = new Texture2D(100, 100);
                tex.name = name;
                result = Sprite.Create(tex, new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f));
                result.name = name;
            }
            else if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                result = new Texture2D(100, 100);
                result.name = name;
            }
            else if (type == typeof(AudioClip))
            {
                result = new AudioClip(name);
            }
            if (result != null) s_cache[key] = result;
            return result;
        }

        private static GameObject LoadPrefab(string path, string name)
        {
            string key = typeof(GameObject).FullName + ":" + path;
            Object cached;
            if (s_cache.TryGetValue(key, out cached) && cached != null) return (GameObject)cached;
            GameObject go = new GameObject(name, true, true);
            foreach (Type t in UnityPlayer.PrefabComponents(path)) go.AddComponent(t);
            s_cache[key] = go;
            return go;
        }

        private static string FindFile(string path)
        {
            string full = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"), path);
            if (File.Exists(full)) return full;
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
            Array.Sort(files, StringComparer.Ordinal);
            return files.Length > 0 ? files[0] : null;
        }
    }
}
