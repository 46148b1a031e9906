// Stand-in for Unity's GameObject: the object tree, its components, activity and Find/SendMessage.
using System.Collections.Generic;
using System.Linq;
using System;
namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool keptOnLoad;
        bool mActive = true;

        public Transform transform { get; private set; }
        /// <summary>
        /// Any int is stored as the layer here; Unity logs an error for values outside 0 to 31.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string is accepted as the tag here; Unity throws a UnityException when the tag is
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, !Resources.loadingAsset)
        {
        }

        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (Type t in types)
                AddComponent(t);
        }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            inScene = scene;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            if (inScene)
                roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Every object not kept on load reports a scene named Game here; in Unity it is the scene
        /// the object was loaded or created in.
        /// </summary>
        public SceneManagement.Scene scene { get { return new SceneManagement.Scene(keptOnLoad ? "DontDestroyOnLoad" : "Game"); } }

        public bool activeSelf { get { return mActive; } }

        public bool activeInHierarchy
        {
            get { return inScene && !destroyed && mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (mActive == value)
                return;
            bool was = activeInHierarchy;
            mActive = value;
            ActivityChanged(was);
        }

        /// <summary>Runs Awake/OnEnable or OnDisable down the tree when activeInHierarchy changed.</summary>
        internal void ActivityChanged(bool was)
        {
            bool now = activeInHierarchy;
            if (was == now)
                return;
            if (now)
                Activate(this);
            else
                Deactivate(this, true);
        }

        static void Activate(GameObject go)
        {
            if (!go.mActive || go.destroyed)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && c.go == go)
                    mb.Activate();
            foreach (Transform child in go.transform.children.ToArray())
                Activate(child.gameObject);
        }

        /// <summary>OnDisable down the tree, its coroutines stopped; the object whose activity changed is visited even when SetActive(false) made it inactive itself.</summary>
        static void Deactivate(GameObject go, bool changed = false)
        {
            if (!go.mActive && !changed)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.destroyed)
                {
                    mb.StopAllCoroutines();
                    Messages.Call(mb, "OnDisable");
                }
            foreach (Transform child in go.transform.children.ToArray())
                Deactivate(child.gameObject);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1 })
                    if (t != null && GetComponent(t) == null)
                        AddComponent(t);
            if (c is MonoBehaviour mb && activeInHierarchy)
                mb.Activate();
            return c;
        }

        internal void AddClonedComponent(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (mb.enabled && activeInHierarchy)
                    Messages.Call(mb, "OnDisable");
                Messages.Call(mb, "OnDestroy");
            }
            components.Remove(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed)
                    return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            // Only each object's own activeSelf is tested here. Called on an active object under
            // an inactive parent, this still collects components; Unity's includeInactive false
            // goes by activeInHierarchy and finds none there.
            if (!includeInactive && !go.activeSelf)
                return;
            result.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, includeInactive, result);
        }

        /// <summary>Calls the method on every component of this object that has it (Unity's SendMessage).</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (!c.destroyed && Messages.Call(c, methodName, value))
                    received = true;
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        /// <summary>An active object by name, or by path from a root ("Camera/LoadingPanel").</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.TrimStart('/').Split('/', 2);
                foreach (GameObject root in roots.ToArray())
                {
                    if (root.name != parts[0] || !root.activeInHierarchy)
                        continue;
                    Transform t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy)
                        return t.gameObject;
                }
                return null;
            }
            foreach (GameObject root in roots.ToArray())
            {
                GameObject found = FindIn(root, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        static GameObject FindIn(GameObject go, string name)
        {
            if (!go.activeInHierarchy)
                return null;
            if (go.name == name)
                return go;
            foreach (Transform child in go.transform.children)
            {
                GameObject found = FindIn(child.gameObject, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            if (activeInHierarchy)
                Deactivate(this);
            DestroyTree(this);
            if (transform.parent != null)
                transform.parent.children.Remove(transform);
            roots.Remove(this);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                    Messages.Call(mb, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
        }
    }
}
