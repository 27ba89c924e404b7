// Stand-in for the Unity engine's Resources: assets read from JSON files under Resources.Root.
// Format of an asset file <Root>/<path>.json (its name is the file name):
//   {"$type": "Full.Type.Name", "field": value, ...}  - the asset's serialized fields (public or [SerializeField]).
//   A Component type makes a prefab: a GameObject named like the file with that root component. Any object of the
//   prefab may add "$name", "$active": false, "$components": [{"$type": ..., fields...}] (more components on the
//   same object) and "$children": [{...}] (plain child objects; "$type" optional).
//   A field of a Component/GameObject type holds a JSON object of the same shape (a child object, named after the
//   field), "$self" (a component on the owner's own object) or a string Resources path of a prefab.
//   A field of any other UnityEngine.Object type (ScriptableObject, Sprite, AudioClip, Material...) holds a string:
//   the Resources path of an asset file, or else (art) a blank placeholder of that type with that name.
//   Other fields take plain JSON (numbers, strings, enum names or numbers, arrays, objects of field values).
// Types are looked up by full name in every assembly loaded or beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type systemTypeInstance) => Cast(LoadAsset(path), systemTypeInstance);

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.EnumerateFiles(dir, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Cast(LoadAsset(Path.GetRelativePath(Root, f)[..^5]), systemTypeInstance)).Where(o => o != null).ToArray();
        }

        static Object Cast(Object asset, Type type)
        {
            if (asset == null || type.IsInstanceOfType(asset)) return asset;
            return asset is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
        }

        static Object LoadAsset(string path)
        {
            path = path.Replace('\\', '/').Trim('/');
            if (cache.TryGetValue(path, out var o)) return o;
            var file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file)) return null;
            Runtime.building++;
            try
            {
                var asset = Build(JObject.Parse(File.ReadAllText(file)), typeof(Object), Path.GetFileName(path), null);
                return cache[path] = asset is Component c ? c.go : asset;
            }
            finally { Runtime.building--; }
        }

        static Object Build(JObject j, Type declared, string name, GameObject parent)
        {
            var type = j["$type"] != null ? FindType((string)j["$type"]) : declared;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = MakeObject(j, type, name);
                if (parent != null) go.transform.SetParent(parent.transform, false);
                return type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
            }
            var obj = (Object)Runtime.New(type);
            obj.name = (string)j["$name"] ?? name;
            Fill(obj, j, null);
            if (obj is ScriptableObject so) Runtime.Enable(so);
            return obj;
        }

        static GameObject MakeObject(JObject j, Type type, string name)
        {
            var go = new GameObject((string)j["$name"] ?? name);
            if (j["$active"]?.Value<bool>() == false) go.active = false;
            if (type != typeof(GameObject)) Fill(go.AddComponent(type), j, go);
            foreach (JObject c in j["$components"] ?? new JArray())
            {
                var ct = FindType((string)c["$type"]);
                Fill(go.GetComponent(ct) ?? go.AddComponent(ct), c, go);
            }
            foreach (JObject c in j["$children"] ?? new JArray())
                Build(c, typeof(GameObject), "GameObject", go);
            return go;
        }

        static void Fill(object target, JObject j, GameObject owner)
        {
            var type = target.GetType();
            foreach (var p in j.Properties())
            {
                if (p.Name.StartsWith("$")) continue;
                var f = Serial.Fields(type).FirstOrDefault(x => x.Name == p.Name);
                if (f != null) { f.SetValue(target, Convert(p.Value, f.FieldType, p.Name, owner)); continue; }
                var prop = type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
                if (prop?.CanWrite == true && prop.DeclaringType.Assembly == typeof(Object).Assembly)
                    prop.SetValue(target, Convert(p.Value, prop.PropertyType, p.Name, owner));
                else Debug.LogWarning($"Resources: no serialized field '{p.Name}' on {type.FullName}");
            }
        }

        static object Convert(JToken t, Type type, string name, GameObject owner)
        {
            if (t.Type == JTokenType.Null) return null;
            var el = Serial.Element(type);
            if (el != null && t is JArray arr)
            {
                var items = arr.Select(x => Convert(x, el, name, owner)).ToArray();
                if (type.IsArray) { var a = Array.CreateInstance(el, items.Length); items.CopyTo(a, 0); return a; }
                var list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (var x in items) list.Add(x);
                return list;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                bool scene = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
                if (t is JObject jo) return Build(jo, type, name, scene ? owner : null);
                var s = (string)t;
                if (scene && s == "$self") return type == typeof(GameObject) ? owner : (object)(owner.GetComponent(type) ?? owner.AddComponent(type));
                var asset = Load(s, type);
                if (asset != null || scene || typeof(ScriptableObject).IsAssignableFrom(type)) return asset;
                var key = type.FullName + ":" + s;
                if (!cache.TryGetValue(key, out var art))
                {
                    art = cache[key] = (Object)Runtime.New(type);
                    art.name = s;
                }
                return art;
            }
            if (t is JObject o && !type.IsPrimitive && Serial.IsSerializable(type) && !(type.IsValueType && type.Assembly == typeof(Object).Assembly))
            {
                var v = Serial.Create(type);
                Fill(v, o, owner);
                return v;
            }
            return t.ToObject(type, JsonSerializer.Create(Serial.Json));
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            t = Type.GetType(name) ?? Search(name);
            if (t == null)
            {
                foreach (var dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                    try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); } catch (Exception) { }
                t = Search(name) ?? throw new TypeLoadException("Resources: unknown type " + name);
            }
            return types[name] = t;
        }

        static Type Search(string name) => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
    }
}
