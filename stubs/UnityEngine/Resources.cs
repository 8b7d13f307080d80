// Part of the engine stand-in (stubs/UnityEngine): Resources.Load. A prefab path is built from the view
// file src/Resources/<path>.txt into a template (kept out of the scene; null when there is no file);
// art types asked for by type get a blank placeholder named after the asset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            if (type == typeof(Object) || type == typeof(GameObject)) return LoadPrefab(path);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = LoadPrefab(path);
                return go == null ? null : go.GetComponent(type);
            }
            string key = type.FullName + ":" + path;
            Object asset;
            if (s_loaded.TryGetValue(key, out asset) && !asset.m_destroyed) return asset;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Sprite)) asset = Sprite.Placeholder(name);
            else if (type == typeof(Texture)) asset = new Texture2D(64, 64);
            else asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return s_loaded[key] = asset;
        }

        static GameObject LoadPrefab(string path)
        {
            Object cached;
            if (s_loaded.TryGetValue(path, out cached) && !cached.m_destroyed) return (GameObject)cached;
            string folder = StandIn.SourceFolder;
            if (folder == null) return null;
            string file = Path.Combine(folder, "Resources", path.Replace('/', Path.DirectorySeparatorChar) + ".txt");
            if (!File.Exists(file)) return null;
            GameObject go = ViewLoader.Build(file, path.Substring(path.LastIndexOf('/') + 1));
            s_loaded[path] = go;
            return go;
        }

        internal static void Clear() { s_loaded.Clear(); }
    }
}
