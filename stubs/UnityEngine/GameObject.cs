// Stand-in for Unity's GameObject: tags, activity, components, messages by method name and the lookups.
// A placeholder object (made for a scene's or a placeholder prefab's unset field) answers GetComponent<T>()
// for a component it lacks by adding it, as its prefab would have held it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform _transform;
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        internal bool isAsset;        // a prefab loaded by Resources.Load: not in the scene, gets no messages
        internal bool isPlaceholder;  // stands for a prefab or scene object whose contents are not written
        string _tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            _transform = new Transform();
            _transform.attach(this);
            components.Add(_transform);
            if (!asset) Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return _transform; } }
        public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }
        public bool CompareTag(string t) { return _tag == t; }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfFlag) return false;
                Transform p = _transform.parent;
                return p == null ? true : p.gameObject.activeInHierarchy;
            }
        }
        internal bool inScene { get { return !isAsset && !destroyed; } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            bool after = activeInHierarchy;
            if (!isAsset && before != after) Engine.ActivityChanged(this, after);
        }
        public void SetActiveRecursively(bool state)
        {
            SetActive(state);
            foreach (Transform c in _transform.children.ToArray()) c.gameObject.SetActiveRecursively(state);
        }

        public Component AddComponent(Type type) { return Engine.AddComponent(this, type, false); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = Engine.FindType(className);
            return t == null ? null : AddComponent(t);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            if (isPlaceholder && Engine.CanAdd(type)) return Engine.AddComponent(this, type, true);
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            Type t = Engine.FindType(type);
            return t == null ? null : GetComponent(t);
        }
        public Component[] GetComponents(Type type)
        {
            List<Component> r = new List<Component>();
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
            return r.ToArray();
        }
        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T) r.Add((T)(object)c);
            return r.ToArray();
        }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            Component found = findInChildren(type, includeInactive);
            // For a placeholder, a miss anywhere below also adds the component to this object
            // itself, while Unity's GetComponentInChildren only searches and gives null.
            if (found == null && isPlaceholder && Engine.CanAdd(type)) found = Engine.AddComponent(this, type, true);
            return found;
        }
        Component findInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            foreach (Transform ch in _transform.children)
            {
                Component f = ch.gameObject.findInChildren(type, includeInactive);
                if (f != null) return f;
            }
            return null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> r = new List<Component>();
            collect(type, includeInactive, r);
            return r.ToArray();
        }
        void collect(Type type, bool includeInactive, List<Component> r)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
            foreach (Transform ch in _transform.children) ch.gameObject.collect(type, includeInactive, r);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> r = new List<Component>();
            collect(typeof(T), includeInactive, r);
            T[] a = new T[r.Count];
            for (int i = 0; i < a.Length; i++) a[i] = (T)(object)r[i];
            return a;
        }
        /// <summary>
        /// Unity returns only components on active objects. This walk also takes inactive parents,
        /// and it does not skip components marked destroyed as the other lookups here do.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components) if (c is T) return (T)(object)c;
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Engine.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver && !isPlaceholder)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        /// <summary>
        /// options is ignored here, so nothing is logged when no object on the chain receives the
        /// message, while Unity reports an error under RequireReceiver.
        /// </summary>
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            for (Transform t = _transform; t != null; t = t.parent) Engine.SendMessage(t.gameObject, methodName, value);
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        /// <summary>
        /// options is ignored here too, so a broadcast that reaches no receiver logs nothing,
        /// unlike Unity under RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            Engine.SendMessage(this, methodName, parameter);
            foreach (Transform ch in _transform.children.ToArray()) ch.gameObject.BroadcastMessage(methodName, parameter, options);
        }

        /// <summary>
        /// The leading slash is trimmed away, so "/A" matches an active A at any depth, while in
        /// Unity it matches only a root object named A.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// Any tag string is accepted, and one that matches nothing gives null, while Unity throws
        /// for a tag not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.LiveObjects()) if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject go in Engine.LiveObjects()) if (go.activeInHierarchy && go.tag == tag) r.Add(go);
            return r.ToArray();
        }
        /// <summary>
        /// Only a named object with a Transform is made, while Unity's primitive also gets a mesh
        /// filter, a renderer and a collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
}
