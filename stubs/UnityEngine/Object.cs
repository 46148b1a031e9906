// Stand-in for Unity's object model: Object, Component, Behaviour. Not the engine; just enough to run the game's code.
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public override string ToString()
        {
            // Gives the short type name, as in "Crate (GameObject)", where Unity's ToString shows
            // the type with its namespace, "Crate (UnityEngine.GameObject)".
            return name + " (" + GetType().Name + ")";
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Clone(original, parent);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
                return;
            // With no delay the object is marked destroyed at once, so it already compares equal
            // to null on the next line; Unity holds the destruction until the end of the current
            // frame's update, and the object still tests non-null until then.
            if (t > 0f)
                PlayerLoop.Schedule(t, () => Destroy(obj, 0f));
            else
                obj.DestroyNow();
        }

        /// <summary>Marks the object to outlive scene changes; the stand-in keeps the mark per object.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // Only sets a flag on the GameObject: unlike Unity, it neither moves the object into a
            // separate scene nor warns when the target is not a root object or on one.
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null)
                go.keptOnLoad = true;
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            go.SendMessage(methodName, value);
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            if (go != null)
                go.RemoveComponent(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                    return;
                mEnabled = value;
                if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && mb.awoken)
                    Messages.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return mEnabled && go != null && go.activeInHierarchy; } }
    }

    /// <summary>Calls Unity's messages (Awake, Start, Update, ...) on a component by reflection.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string method)
        {
            MethodInfo mi;
            if (cache.TryGetValue((type, method), out mi))
                return mi;
            for (Type t = type; t != null && mi == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    {
                        mi = m;
                        if (m.GetParameters().Length == 0)
                            break;
                    }
                }
            }
            cache[(type, method)] = mi;
            return mi;
        }

        public static bool Call(Component target, string method, object arg = null)
        {
            MethodInfo mi = Find(target.GetType(), method);
            if (mi == null)
                return false;
            object result;
            try
            {
                result = mi.Invoke(target, mi.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return true;
            }
            if (result is IEnumerator routine && target is MonoBehaviour mb)
                mb.StartCoroutine(routine);
            return true;
        }
    }
}
