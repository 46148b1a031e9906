// Stand-in for Unity's Resources: loads prefabs (*.prefab, the plain text form of design.md), tables (*.json) and
// images (*.png, *.jpg) from the Resources folder beside the built game; art with no file is a blank placeholder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static bool loadingAsset;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        internal static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            Object asset;
            if (loaded.TryGetValue(key, out asset))
                return asset;
            string file = Path.Combine(root, path);
            if (File.Exists(file + ".prefab") && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject go = Prefab.Parse(File.ReadAllLines(file + ".prefab"));
                asset = type == typeof(Object) || type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            else if (File.Exists(file + ".json") && typeof(ScriptableObject).IsAssignableFrom(type))
            {
                asset = (Object)JsonSerializer.Deserialize(File.ReadAllText(file + ".json"), type, json);
            }
            else if ((File.Exists(file + ".png") || File.Exists(file + ".jpg")) && type.IsAssignableFrom(typeof(Texture2D)))
            {
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(File.ReadAllBytes(File.Exists(file + ".png") ? file + ".png" : file + ".jpg"));
                asset = tex;
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                loadingAsset = true;
                asset = new GameObject(Path.GetFileName(path)).AddComponent(type);
                loadingAsset = false;
            }
            else if (type != typeof(Object) && type != typeof(GameObject) && !typeof(ScriptableObject).IsAssignableFrom(type))
            {
                asset = (Object)Activator.CreateInstance(type);
            }
            if (asset == null)
                return null;
            asset.name = Path.GetFileName(path);
            loaded[key] = asset;
            return asset;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    /// <summary>Builds a prefab asset from its text: one object a line, `name: Component, ...`, children indented two
    /// spaces, `field = value` lines setting values on the object's components; children bound to their parent's fields.</summary>
    internal static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static GameObject Parse(string[] lines)
        {
            Resources.loadingAsset = true;
            try
            {
                List<GameObject> stack = new List<GameObject>();
                foreach (string raw in lines)
                {
                    if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#"))
                        continue;
                    int depth = (raw.Length - raw.TrimStart().Length) / 2;
                    string line = raw.Trim();
                    int eq = line.IndexOf(" = ");
                    if (eq > 0)
                    {
                        SetValue(stack[depth - 1], line.Substring(0, eq).Trim(), line.Substring(eq + 3).Trim());
                        continue;
                    }
                    int colon = line.IndexOf(':');
                    GameObject go = new GameObject(colon < 0 ? line : line.Substring(0, colon).Trim());
                    if (depth > 0)
                        go.transform.SetParent(stack[depth - 1].transform, false);
                    if (colon >= 0)
                        foreach (string comp in line.Substring(colon + 1).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                            if (go.GetComponent(FindType(comp)) == null)
                                go.AddComponent(FindType(comp));
                    if (stack.Count > depth)
                        stack.RemoveRange(depth, stack.Count - depth);
                    stack.Add(go);
                }
                Bind(stack[0]);
                return stack[0];
            }
            finally
            {
                Resources.loadingAsset = false;
            }
        }

        static Type FindType(string name)
        {
            Type type;
            if (types.TryGetValue(name, out type))
                return type;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = asm.GetType(name) ?? asm.GetType("UnityEngine." + name);
                if (type != null && typeof(Component).IsAssignableFrom(type))
                    break;
                type = null;
            }
            if (type == null)
                throw new UnityException("Prefab component type not found: " + name);
            types[name] = type;
            return type;
        }

        static void SetValue(GameObject go, string field, string text)
        {
            foreach (Component c in go.components)
            {
                MemberInfo m = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?? (MemberInfo)c.GetType().GetProperty(field, BindingFlags.Instance | BindingFlags.Public);
                if (m is FieldInfo f)
                {
                    f.SetValue(c, Convert(text, f.FieldType));
                    return;
                }
                if (m is PropertyInfo p && p.CanWrite)
                {
                    p.SetValue(c, Convert(text, p.PropertyType));
                    return;
                }
            }
            throw new UnityException("Prefab object " + go.name + " has no field " + field);
        }

        static object Convert(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(bool))
                return text == "true" || text == "1";
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>A child whose name is a field of a component on its parent is bound to that field.</summary>
        static void Bind(GameObject go)
        {
            foreach (Transform child in go.transform.children)
            {
                foreach (Component c in go.components)
                {
                    FieldInfo f = c.GetType().GetField(child.name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    Type ft = f == null ? null : f.FieldType;
                    Type element = ft == null ? null : ft.IsArray ? ft.GetElementType() : ft.IsGenericType ? ft.GetGenericArguments()[0] : ft;
                    if (element == null || !typeof(Object).IsAssignableFrom(element))
                        continue;
                    if (ft.IsArray)
                    {
                        Array old = (Array)f.GetValue(c) ?? Array.CreateInstance(ft.GetElementType(), 0);
                        Array grown = Array.CreateInstance(ft.GetElementType(), old.Length + 1);
                        old.CopyTo(grown, 0);
                        grown.SetValue(Pick(child.gameObject, ft.GetElementType()), old.Length);
                        f.SetValue(c, grown);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        System.Collections.IList list = (System.Collections.IList)f.GetValue(c);
                        if (list == null)
                            f.SetValue(c, list = (System.Collections.IList)Activator.CreateInstance(ft));
                        list.Add(Pick(child.gameObject, ft.GetGenericArguments()[0]));
                    }
                    else
                    {
                        f.SetValue(c, Pick(child.gameObject, ft));
                    }
                }
                Bind(child.gameObject);
            }
        }

        static object Pick(GameObject go, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
                return go;
            if (type == typeof(Transform))
                return go.transform;
            return go.GetComponent(type);
        }
    }
}
