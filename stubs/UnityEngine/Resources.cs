// Stand-in for the Unity engine: Resources (text files, blank prefabs carrying the game's behaviour, placeholder art).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string file;
        public byte[] bytes => File.ReadAllBytes(file);
        public string text => File.ReadAllText(file);
    }

    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static Dictionary<string, Type> behaviourTypes;
        static int assemblyCount;

        public static Object Load(string path) => Load(path, null);
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = (path, systemTypeInstance);
            if (!cache.TryGetValue(key, out var o)) cache[key] = o = Make(path, systemTypeInstance);
            return o;
        }

        static Object Make(string path, Type t)
        {
            var last = path.Substring(path.LastIndexOf('/') + 1);
            // A prefab is read from no file: it is a new GameObject named after the last path
            // segment, carrying the game's MonoBehaviour of that name if one exists, where Unity
            // loads the saved asset.
            if (t == typeof(GameObject) || (t == null && path.StartsWith("Prefabs/"))) return Prefab(last);
            if (t == null || t == typeof(TextAsset) || t == typeof(Object))
            {
                var file = FindFile(path);
                return file == null ? null : new TextAsset { name = last, file = file };
            }
            // Any other type comes back as an empty instance named after the path whether or not a
            // file exists, or null for components and abstract types.
            return Placeholder(t, last);
        }

        static string FindFile(string path)
        {
            var full = Path.Combine(Engine.ResourcesPath, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)).OrderBy(f => f).FirstOrDefault();
        }

        static Object Placeholder(Type t, string name)
        {
            if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract || typeof(Component).IsAssignableFrom(t)) return null;
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        static GameObject Prefab(string name)
        {
            var g = new GameObject(name, true, true);
            var type = Behaviour(name);
            if (type != null) g.AddComponent(type);
            return g;
        }

        /// <summary>The game's MonoBehaviour class of that name, or null.</summary>
        internal static Type Behaviour(string name)
        {
            int count = AppDomain.CurrentDomain.GetAssemblies().Length;
            if (behaviourTypes == null || (!behaviourTypes.ContainsKey(name) && count != assemblyCount))
            {
                assemblyCount = count;
                behaviourTypes = new Dictionary<string, Type>();
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                    foreach (var t in types)
                        if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition
                            && (!behaviourTypes.ContainsKey(t.Name) || a != typeof(Resources).Assembly))
                            behaviourTypes[t.Name] = t;
                }
            }
            return behaviourTypes.TryGetValue(name, out var type) ? type : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Engine.ResourcesPath, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f)
                .Select(f => Load<T>(path.TrimEnd('/') + "/" + Path.GetFileNameWithoutExtension(f)))
                .Where(o => !(o is null)).Distinct().ToArray();
        }

        /// <summary>
        /// Returns an operation that is already finished and frees nothing.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1f };
    }
}
