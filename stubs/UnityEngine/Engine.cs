// Stand-in for the Unity player loop: the live objects, Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy,
// coroutines, Invoke, destruction at the end of the frame and scene loading. Time is simulated: every frame
// advances it by a fixed step, so nothing here waits on the clock. The start (stubs/Player) sets SceneBuilder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of simulated time per frame.</summary>
        public const float FrameStep = 0.05f;

        /// <summary>Builds the named scene's objects; set by the player. Returns false for an unknown scene.</summary>
        public static Func<string, bool> SceneBuilder;
        /// <summary>Called after a scene is built, with its name.</summary>
        public static Action<string> SceneLoaded;
        /// <summary>Exceptions thrown by the game's code during messages, logged as Unity logs them.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Timed> timed = new List<Timed>();
        static string pendingScene;
        static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

        class Timed
        {
            public MonoBehaviour target; public string method; public Action action;
            public float at; public float repeat; public bool scaled = true;
        }

        internal static void Register(GameObject go) { live.Add(go); }
        public static List<GameObject> LiveObjects() { live.RemoveAll(g => g.destroyed); return new List<GameObject>(live); }

        /// <summary>Forgets every object, timer and coroutine and sets the clock back to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in live) go.destroyed = true;
            live.Clear(); coroutines.Clear(); destroyQueue.Clear(); timed.Clear(); pendingOps.Clear();
            pendingScene = null; Exceptions.Clear();
            Time.Reset();
            Application.loadedLevelName = string.Empty;
            Resources.ClearCache();
        }

        // ---------- types and methods ----------
        public static Type FindType(string name)
        {
            Type t;
            if (typeCache.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type c in types)
                    if (c != null && (c.Name == name || c.FullName == name)) { t = c; break; }
                if (t != null) break;
            }
            if (t != null) typeCache[name] = t;
            return t;
        }

        internal static bool CanAdd(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters
                && type != typeof(Transform) && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + "::" + name;
            MethodInfo[] found;
            if (methodCache.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            found = list.ToArray();
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a method by name, as Unity calls its messages; an exception is logged, not thrown.</summary>
        public static object InvokeMethod(Component target, string name, object value, bool passValue)
        {
            object result;
            TryInvoke(target, name, value, passValue, out result);
            return result;
        }

        static bool TryInvoke(Component target, string name, object value, bool passValue, out object result)
        {
            result = null;
            MethodInfo[] ms = Methods(target.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo pick = null;
            foreach (MethodInfo m in ms)
            {
                int n = m.GetParameters().Length;
                if (value != null && n == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) { pick = m; break; }
                if ((value == null || !passValue) && n == 0) { pick = m; break; }
            }
            if (pick == null) pick = ms[0];
            ParameterInfo[] ps = pick.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { result = pick.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (ArgumentException e) { Report(e); }
            return true;
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        /// <summary>Calls a message with no argument; true if the component has it.</summary>
        public static bool Call(Component target, string name)
        {
            object r;
            return TryInvoke(target, name, null, false, out r);
        }

        internal static bool SendMessage(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                object r;
                if (TryInvoke(c, name, value, true, out r)) any = true;
            }
            return any;
        }

        // ---------- components and activity ----------
        internal static Component AddComponent(GameObject go, Type type, bool placeholder)
        {
            if (!CanAdd(type)) { Debug.LogError("AddComponent: cannot add " + type); return null; }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (rt != null && CanAdd(rt) && !rt.IsAssignableFrom(type) && go.GetComponents(rt).Length == 0) AddComponent(go, rt, placeholder);  // a script is its own base class
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); return null; }
            c.attach(go);
            go.components.Add(c);
            if (placeholder || go.isPlaceholder) Placeholders.Fill(c);
            if (go.inScene && go.activeInHierarchy) Wake(c);
            return c;
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void ActivityChanged(GameObject go, bool active)
        {
            List<GameObject> order = new List<GameObject>();
            Walk(go, order);
            foreach (GameObject g in order)
            {
                if (g.destroyed || (active != g.activeInHierarchy)) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (active) Wake(c);
                    else
                    {
                        Behaviour b = c as Behaviour;
                        if (b != null && b.enabled && c.awoken) Call(c, "OnDisable");
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null) StopCoroutines(mb, null, null);
                    }
                }
            }
        }

        // children before their parent, so a scene's script finds its children awake
        static void Walk(GameObject go, List<GameObject> order)
        {
            foreach (Transform ch in go.transform.children.ToArray()) Walk(ch.gameObject, order);
            order.Add(go);
        }

        // ---------- destruction ----------
        internal static void QueueDestroy(Object o) { destroyQueue.Add(o); }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                List<GameObject> order = new List<GameObject>();
                Walk(go, order);
                bool wasActive = go.activeInHierarchy;
                foreach (GameObject g in order)
                    foreach (Component c in g.components.ToArray())
                    {
                        Behaviour b = c as Behaviour;
                        if (wasActive && b != null && b.enabled && c.awoken && g.activeInHierarchy) Call(c, "OnDisable");
                    }
                foreach (GameObject g in order)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c.awoken) Call(c, "OnDestroy");
                        Forget(c);
                        c.destroyed = true;
                    }
                    g.destroyed = true;
                }
                Transform p = go.transform.parent;
                if (!ReferenceEquals(p, null)) p.children.Remove(go.transform);
                return;
            }
            Component comp = o as Component;
            if (comp != null)
            {
                // Destroying a Transform here destroys its whole GameObject; Unity refuses that
                // call and logs an error instead.
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                Behaviour b = comp as Behaviour;
                if (b != null && b.enabled && comp.awoken && comp.gameObject.activeInHierarchy) Call(comp, "OnDisable");
                if (comp.awoken) Call(comp, "OnDestroy");
                Forget(comp);
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
                return;
            }
            o.destroyed = true;
        }

        static void Forget(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            StopCoroutines(mb, null, null);
            timed.RemoveAll(t => t.target == mb);
        }

        // ---------- cloning ----------
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcComp != null) srcGo = srcComp.gameObject;
            if (srcGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, original.GetType(), typeof(Object), null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
            {
                Component sc = kv.Key as Component;
                if (sc == null || sc is Transform) continue;
                CopyFields(sc, kv.Value, sc.GetType(), typeof(Component), map);
            }
            if (position.HasValue) root.transform.localPosition = position.Value;
            if (rotation.HasValue) root.transform.localRotation = rotation.Value;
            if (parent != null) root.transform.SetParent(parent);
            root.SetActive(srcGo.activeSelf);
            return srcComp != null ? map[srcComp] : root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.activeSelfFlag = false;
            go.tag = src.tag;
            go.layer = src.layer;
            go.isPlaceholder = src.isPlaceholder;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.attach(go);
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject cg = CloneTree(ch.gameObject, map);
                cg.activeSelfFlag = ch.gameObject.activeSelf;
                cg.transform.SetParent(go.transform);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Type type, Type stop, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Copied(f)) f.SetValue(dst, Remap(f.GetValue(src), map));
            Behaviour sb = src as Behaviour;
            if (sb != null) ((Behaviour)dst).enabled = sb.enabled;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (map == null || v == null) return v;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : v; }
            Array arr = v as Array;
            if (arr != null && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            IList list = v as IList;
            if (list != null && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            // a serialized plain class (and a list or array of them) is the copy's own, as Unity's clone makes it
            if (arr != null && Plain(arr.GetType().GetElementType()))
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (list != null && v.GetType().IsGenericType && Plain(v.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            if (Plain(v.GetType()))
            {
                object copy = Activator.CreateInstance(v.GetType(), true);
                CopyFields(v, copy, v.GetType(), typeof(object), map);
                return copy;
            }
            return v;
        }

        // of the game's own scripts a clone gets what Unity serializes; their other fields keep the values a new
        // object starts with (a script's dictionary or event subscribers are its own, not the original's)
        static bool Copied(FieldInfo f)
        {
            if (f.DeclaringType.Assembly.GetName().Name != "Assembly-CSharp") return true;
            if (f.IsStatic || f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return SerializedType(f.FieldType);
        }

        static bool SerializedType(Type t)
        {
            if (t.IsArray) return SerializedType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializedType(t.GetGenericArguments()[0]);
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            return Plain(t);
        }

        static bool Plain(Type t)
        {
            string asm = t.Assembly.GetName().Name;
            return (asm == "Assembly-CSharp" || asm == "Assembly-CSharp-firstpass") && t.IsClass && !t.IsAbstract
                && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            Coroutine co = new Coroutine { owner = owner, methodName = name, root = routine };
            co.stack.Push(routine);
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner != owner) continue;
                if (name != null && co.methodName != name) continue;
                if (routine != null && co.root != routine) continue;
                co.stopped = true;
            }
        }

        static void Advance(Coroutine co)
        {
            co.waitingOn = null; co.resumeAt = -1f; co.endOfFrame = false;
            while (co.stack.Count > 0 && !co.stopped)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (co.stopped) return;
                if (!moved) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is WaitForEndOfFrame) co.endOfFrame = true;
                else if (y is Coroutine || y is WWW || y is AsyncOperation) co.waitingOn = y;
                co.lastFrame = Time.frameCount;
                return;
            }
            co.done = true;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.finished || co.owner.destroyed) return false;
            if (co.endOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (co.lastFrame == Time.frameCount) return false;
            if (co.resumeAt >= 0f) return Time.time >= co.resumeAt;
            Coroutine c = co.waitingOn as Coroutine;
            if (c != null) return c.finished;
            WWW w = co.waitingOn as WWW;
            if (w != null) return w.isDone;
            AsyncOperation op = co.waitingOn as AsyncOperation;
            if (op != null) return op.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (Ready(co, endOfFrame)) Advance(co);
            coroutines.RemoveAll(c => c.finished || c.owner.destroyed);
        }

        // ---------- Invoke ----------
        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            timed.Add(new Timed { target = target, method = method, at = Time.time + delay, repeat = repeat });
        }
        internal static void Schedule(float delay, bool unscaled, Action action)
        {
            timed.Add(new Timed { action = action, at = (unscaled ? Time.realtimeSinceStartup : Time.time) + delay, repeat = -1f, scaled = !unscaled });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            timed.RemoveAll(t => t.target == target && (method == null || t.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return timed.Exists(t => t.target == target && (method == null || t.method == method));
        }

        static void RunTimed()
        {
            foreach (Timed t in timed.ToArray())
            {
                if (!timed.Contains(t)) continue;
                float now = t.scaled ? Time.time : Time.realtimeSinceStartup;
                if (now < t.at) continue;
                if (t.target != null && t.target.destroyed) { timed.Remove(t); continue; }
                if (t.repeat > 0f) t.at += t.repeat; else if (t.repeat == 0f) t.at = now + FrameStep; else timed.Remove(t);
                if (t.action != null) { try { t.action(); } catch (Exception e) { Report(e); } }
                else if (!Call(t.target, t.method)) Debug.LogError("Trying to Invoke method: " + t.target.GetType().Name + "." + t.method + " couldn't be called.");
            }
        }

        // ---------- scenes ----------
        internal static AsyncOperation RequestScene(string name)
        {
            pendingScene = name;
            AsyncOperation op = new AsyncOperation();
            pendingOps.Add(op);
            return op;
        }

        /// <summary>Loads a scene at once, as the player does for the first scene.</summary>
        public static void LoadScene(string name)
        {
            // as Unity loads a level: the old scene's objects are disabled, the new scene's objects wake, and only then
            // are the old ones destroyed (MyRoom's OnDestroy empties the parts it handed on to the closet's Awake)
            List<GameObject> old = new List<GameObject>();
            foreach (GameObject go in LiveObjects())
                if (!go.destroyed && ReferenceEquals(go.transform.parent, null) && !go.keepOnLoad) old.Add(go);
            foreach (GameObject go in old) if (go.activeSelf) go.SetActive(false);
            Application.loadedLevelName = name;
            Time.OnLevelLoaded();
            if (SceneBuilder == null || !SceneBuilder(name))
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            foreach (GameObject go in old) if (!go.destroyed) DestroyNow(go);
            foreach (AsyncOperation op in pendingOps) op.done = true;
            pendingOps.Clear();
            if (SceneLoaded != null) SceneLoaded(name);
        }

        /// <summary>Builds one scene object: created inactive, its component's unset fields filled with
        /// placeholders as the scene's data would have held them, then activated (Awake, OnEnable).</summary>
        public static GameObject CreateSceneObject(string name, Type component, string tag)
        {
            GameObject go = new GameObject(name);
            go.activeSelfFlag = false;
            go.isPlaceholder = true;
            if (!string.IsNullOrEmpty(tag)) go.tag = tag;
            if (component != null) AddComponent(go, component, true);
            go.SetActive(true);
            return go;
        }

        // ---------- the frame ----------
        /// <summary>Runs one frame: Start, Update, Invoke, coroutines, LateUpdate, the end of the frame.</summary>
        public static void Step()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour && c.awoken && !c.destroyed) behaviours.Add((MonoBehaviour)c);
            foreach (MonoBehaviour b in behaviours)
                if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in behaviours)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
            RunTimed();
            RunCoroutines(false);
            foreach (MonoBehaviour b in behaviours)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate");
            RunCoroutines(true);
            EndOfFrame();
            Time.Advance();
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Runs frames until the given simulated seconds have passed.</summary>
        public static void RunSeconds(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameStep));
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Sends the application-pause message to every live behaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour && c.awoken && !c.destroyed) InvokeMethod(c, "OnApplicationPause", paused, true);
        }
    }
}
