// Stand-in of the Unity engine (not Unity's code): Resources.Load reads Resources/<path>.json, a
// plain object tree, into an inactive template for Instantiate; a sprite is a placeholder file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>
        /// With no type given, only a .json object tree is looked for, so an untyped load of a
        /// sprite path gives null here; Unity loads whatever asset is at the path.
        /// </summary>
        public static Object Load(string path) => Load(path, typeof(GameObject));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (systemTypeInstance == typeof(Sprite))
                return File.Exists(file + ".png") ? new Sprite { name = Path.GetFileName(path) } : null;
            if (!File.Exists(file + ".json")) return null;
            var fields = new List<(Component, JsonElement)>();
            // Each call builds a new template tree from the file, so two loads of one path give
            // two different objects; Unity returns the same loaded asset.
            var root = Build(JsonDocument.Parse(File.ReadAllText(file + ".json")).RootElement, null, fields);
            foreach (var (component, values) in fields)
                foreach (var value in values.EnumerateObject())
                {
                    var field = component.GetType().GetField(value.Name, BindingFlags.Public | BindingFlags.Instance)
                        ?? throw new InvalidDataException(path + ": no field " + value.Name);
                    field.SetValue(component, Value(root, field.FieldType, value.Value));
                }
            return root;
        }

        static GameObject Build(JsonElement node, Transform parent, List<(Component, JsonElement)> fields)
        {
            var components = node.TryGetProperty("components", out var c) ? c.EnumerateObject().ToList() : new List<JsonProperty>();
            var go = new GameObject(node.GetProperty("name").GetString(), components.Any(p => p.Name == "RectTransform"), false)
            {
                template = true,
                tag = node.TryGetProperty("tag", out var tag) ? tag.GetString() : "Untagged",
                layer = node.TryGetProperty("layer", out var layer) ? layer.GetInt32() : 0,
                activeSelf = !node.TryGetProperty("active", out var active) || active.GetBoolean()
            };
            go.transform.SetParent(parent, false);
            if (node.TryGetProperty("position", out var p)) go.transform.localPosition = Vector(p);
            if (node.TryGetProperty("scale", out var s)) go.transform.localScale = Vector(s);
            foreach (var component in components.Where(p => p.Name != "RectTransform"))
                fields.Add((go.Add(TypeNamed(component.Name)), component.Value));
            if (node.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) Build(child, go.transform, fields);
            return go;
        }

        static Vector3 Vector(JsonElement e)
        {
            var v = e.EnumerateArray().Select(x => x.GetSingle()).Concat(new[] { 0f, 0f }).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }

        /// <summary>A reference is a path in the same file ("" for its root), a sprite a resource path.</summary>
        static object Value(GameObject root, Type type, JsonElement e)
        {
            if (type == typeof(string)) return e.GetString();
            if (type == typeof(int)) return e.GetInt32();
            if (type == typeof(float)) return e.GetSingle();
            if (type == typeof(Sprite)) return Load(e.GetString(), typeof(Sprite));
            var target = e.GetString() == "" ? root.transform : root.transform.Find(e.GetString());
            if (type == typeof(GameObject)) return target.gameObject;
            return target.gameObject.components.First(type.IsInstanceOfType);
        }

        static Type TypeNamed(string name)
        {
            if (!types.TryGetValue(name, out var type))
                types[name] = type = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return new Type[0]; } })
                    .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            return type;
        }
    }
}
