// Stand-in for UnityEngine.GameObject (UnityEngine.dll): components, activation, messages, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAsset;          // a prefab asset: not in the scene, no lifecycle
        internal bool isPlaceholder;    // part of a placeholder prefab: GetComponent adds what is missing
        internal int placeholderDepth;
        Transform trans;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, null) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = EngineLoop.creatingAsset;
            trans = new Transform();
            trans.gameObject = this;
            this.components.Add(trans);
            if (!isAsset) EngineLoop.AddSceneObject(this);
            if (components != null)
                foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset, bool register)
        {
            this.name = name;
            isAsset = asset;
            trans = new Transform();
            trans.gameObject = this;
            components.Add(trans);
            if (register && !asset) EngineLoop.AddSceneObject(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return trans; } }

        public int layer { get; set; }

        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws a UnityException when a tag
        /// that is not defined in the project's tag list is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (Transform t = trans; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeSelfFlag) return false;
                return true;
            }
        }

        // Objects hidden under an inactive parent of a prefab: active state only, no scene.
        internal bool ActiveInTree
        {
            get
            {
                for (Transform t = trans; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeSelfFlag) return false;
                return true;
            }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            // A destroyed object is silently ignored here, whereas Unity throws a
            // MissingReferenceException when a destroyed GameObject is used.
            if (destroyed || activeSelfFlag == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            bool nowActive = activeInHierarchy;
            if (wasActive == nowActive || isAsset) return;
            if (nowActive) Lifecycle.Activate(this);
            else Lifecycle.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType) { return Lifecycle.AddComponent(this, componentType); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        /// <summary>
        /// Where Unity returns null for a type the object lacks, a placeholder object here creates
        /// and returns that component through AddComponent, so its Awake and OnEnable also run.
        /// </summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // a prefab of the table (depth 0) holds just the project's scripts that the table names
            if (isPlaceholder && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && type != typeof(Transform)
                && (placeholderDepth > 0 || type.Assembly.GetName().Name != "Assembly-CSharp"))
                return AddComponent(type);
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> res = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) res.Add(t);
            return res.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> res = new List<Component>();
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) res.Add(c);
            return res.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        // on a placeholder that holds none, the placeholder answers for the child that the prefab would have held
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component found = GetComponentInChildren(typeof(T), includeInactive);
            if (found == null && isPlaceholder && (includeInactive || ActiveInTree)) found = GetComponent(typeof(T));
            return (T)(object)found;
        }

        internal Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !ActiveInTree) return null;
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            foreach (Transform child in trans.children)
            {
                Component r = child.gameObject.GetComponentInChildren(type, includeInactive);
                if (r != null) return r;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> res = new List<T>();
            Collect(this, includeInactive, c => { if (c is T t) res.Add(t); });
            return res.ToArray();
        }

        static void Collect(GameObject go, bool includeInactive, Action<Component> add)
        {
            if (!includeInactive && !go.activeSelfFlag) return;
            foreach (Component c in go.components)
                if (!c.destroyed) add(c);
            foreach (Transform child in go.trans.children)
                Collect(child.gameObject, includeInactive, add);
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        internal Component GetComponentInParent(Type type)
        {
            for (Transform t = trans; t != null; t = t.parentTransform)
            {
                if (!t.gameObject.ActiveInTree) continue;
                foreach (Component c in t.gameObject.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public void SendMessage(string methodName) { Messages.Send(this, methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, options); }

        public void BroadcastMessage(string methodName) { Messages.Broadcast(this, methodName, null, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object parameter) { Messages.Broadcast(this, methodName, parameter, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { Messages.Broadcast(this, methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Messages.Broadcast(this, methodName, parameter, options); }

        // An active scene object by name, or by path ("A/B/C"; "/A/B" starts at a root).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rootOnly = name.StartsWith("/");
            string path = rootOnly ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? null : path.Substring(slash + 1);
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (go.name != first || !go.activeInHierarchy) continue;
                if (rootOnly && go.trans.parentTransform != null) continue;
                if (rest == null) return go;
                Transform t = go.trans.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        /// <summary>
        /// Any tag string is accepted and an unmatched one gives null; Unity throws a
        /// UnityException for a tag that is not defined in the project's tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        internal override void DestroyNow() { Lifecycle.DestroyGameObject(this); }
    }
}
