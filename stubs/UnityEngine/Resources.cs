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
            // The cache key holds the type, so loading one prefab path as GameObject and then as a
            // component type parses the file twice and gives objects from two separate copies; in
            // Unity both come from the same prefab asset.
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
                // Any other type with no file, apart from Object, GameObject and ScriptableObject
                // kinds, is made with its parameterless constructor here instead of giving null as
                // Unity does.
                asset = (Object)Activator.CreateInstance(type);
            }
            if (asset == null)
                return null;
            asset.name = Path.GetFileName(path);
            loaded[key] = asset;
            return asset;
        }

        /// <summary>
        /// Does nothing and returns nothing; Unity's version returns an AsyncOperation and frees
        /// assets no longer referenced, while this cache keeps every loaded asset for the rest of
        /// the run.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    /// <summary>Builds a prefab asset from its text: one object a line, `name: Component, ...`, children indented two
    /// spaces, `field = value` lines setting values on the object's components; children bound to their parent's fields.
    /// A reference field's value is the path of an object of the prefab from its root (`parent = Panel`,
    /// `label = Panel/box/label`, `label = Panel/box[2]/label` for the second box), each such line of a list field adds the object to the list; `active = false` makes the
    /// object inactive.</summary>
    internal static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static GameObject Parse(string[] lines)
        {
            Resources.loadingAsset = true;
            try
            {
                List<GameObject> stack = new List<GameObject>();
                List<Action<GameObject>> links = new List<Action<GameObject>>();
                foreach (string raw in lines)
                {
                    if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#"))
                        continue;
                    int depth = (raw.Length - raw.TrimStart().Length) / 2;
                    string line = raw.Trim();
                    int eq = line.IndexOf(" = ");
                    if (eq > 0)
                    {
                        SetValue(stack[depth - 1], line.Substring(0, eq).Trim(), line.Substring(eq + 3).Trim(), links);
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
                foreach (Action<GameObject> link in links)
                    link(stack[0]);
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

        static void SetValue(GameObject go, string field, string text, List<Action<GameObject>> links)
        {
            foreach (Component c in go.components)
            {
                if (c is Transform)
                    continue;
                MemberInfo m = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?? (MemberInfo)c.GetType().GetProperty(field, BindingFlags.Instance | BindingFlags.Public);
                if (m is FieldInfo f)
                {
                    if (typeof(Object).IsAssignableFrom(f.FieldType))
                        links.Add(root => f.SetValue(c, Pick(Find(root, text), f.FieldType)));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                        links.Add(root => AddToList(c, f, Pick(Find(root, text), f.FieldType.GetGenericArguments()[0])));
                    else
                        f.SetValue(c, Convert(text, f.FieldType));
                    return;
                }
                if (m is PropertyInfo p && p.CanWrite)
                {
                    p.SetValue(c, Convert(text, p.PropertyType));
                    return;
                }
            }
            if (field == "active")
            {
                go.SetActive((bool)Convert(text, typeof(bool)));
                return;
            }
            throw new UnityException("Prefab object " + go.name + " has no field " + field);
        }

        static GameObject Find(GameObject root, string path)
        {
            string[] names = path.Split('/');
            Transform t = root.name == names[0] ? Find(root.transform, names, 0) : null;
            if (t == null)
                throw new UnityException("Prefab " + root.name + " has no object " + path);
            return t.gameObject;
        }

        /// <summary>The object at names[index + 1..] under t; a name may end in [n] for the n-th child of that name
        /// (`Panel/slot[2]/icon`).</summary>
        static Transform Find(Transform t, string[] names, int index)
        {
            if (index == names.Length - 1)
                return t;
            string name = names[index + 1];
            int nth = 0, seen = 0, open = name.EndsWith("]") ? name.LastIndexOf('[') : -1;
            if (open > 0)
            {
                nth = int.Parse(name.Substring(open + 1, name.Length - open - 2));
                name = name.Substring(0, open);
            }
            foreach (Transform child in t.children)
            {
                if (child.name != name || (nth > 0 && ++seen != nth))
                    continue;
                Transform found = Find(child, names, index + 1);
                if (found != null || nth > 0)
                    return found;
            }
            return null;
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

        /// <summary>A child whose name is a field of a component on its parent is bound to that field; an array the code
        /// sized already takes such children in its empty slots first.</summary>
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
                        int free = Array.IndexOf(old, null);
                        if (free >= 0)
                        {
                            old.SetValue(Pick(child.gameObject, ft.GetElementType()), free);
                            continue;
                        }
                        Array grown = Array.CreateInstance(ft.GetElementType(), old.Length + 1);
                        old.CopyTo(grown, 0);
                        grown.SetValue(Pick(child.gameObject, ft.GetElementType()), old.Length);
                        f.SetValue(c, grown);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        AddToList(c, f, Pick(child.gameObject, ft.GetGenericArguments()[0]));
                    }
                    else
                    {
                        f.SetValue(c, Pick(child.gameObject, ft));
                    }
                }
                Bind(child.gameObject);
            }
        }

        /// <summary>Adds item to the component's list field, making the list when there is none yet.</summary>
        static void AddToList(Component c, FieldInfo f, object item)
        {
            System.Collections.IList list = (System.Collections.IList)f.GetValue(c);
            if (list == null)
                f.SetValue(c, list = (System.Collections.IList)Activator.CreateInstance(f.FieldType));
            list.Add(item);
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
