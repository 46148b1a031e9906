// Stand-in for Unity's Instantiate: copies a GameObject tree with its components and re-points references inside the copy.
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static Object Clone(Object original, Transform parent)
        {
            // An asset such as a ScriptableObject or a Texture comes back here as the same
            // instance, while Unity's Instantiate makes a copy of it.
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            if (source == null)
                return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            else
            {
                GameObject.roots.Add(copy);
                Transform.MarkScene(copy.transform);
                copy.ActivityChanged(false);
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.layer = source.layer;
            copy.tag = source.tag;
            if (!source.activeSelf)
                copy.SetActive(false);
            map[source] = copy;
            Transform st = source.transform, ct = copy.transform;
            ct.localPosition = st.localPosition;
            ct.localScale = st.localScale;
            ct.localRotation = st.localRotation;
            map[st] = ct;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType());
                if (c is Behaviour b)
                    ((Behaviour)nc).enabled = b.enabled;
                copy.AddClonedComponent(nc);
                map[c] = nc;
            }
            foreach (Transform child in st.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.SetParent(ct, false);
            }
            return copy;
        }

        /// <summary>Copies what Unity serializes: public fields, and private ones marked [SerializeField].</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        continue;
                    // Values that are not Unity objects, arrays or generic lists are shared with
                    // the original here. A [Serializable] class instance gets no copy of its own,
                    // as it would in Unity. A Dictionary field is shared, where Unity leaves the
                    // copy's field at its initializer.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : value;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
