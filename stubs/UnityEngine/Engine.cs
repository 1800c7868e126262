// Stand-in for the Unity engine (UnityEngine): the player loop that the host drives in game time,
// with Unity's order of Awake, OnEnable, Start, Update, coroutines, Invoke and end-of-frame Destroy,
// Instantiate by copying serialized fields, and the scene and resource registries the host fills.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(Object obj, float at)> timedDestroys = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> resourceMakers = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;

        /// <summary>While true (the host is building a scene or a prefab) new components are not woken.</summary>
        public static bool Building;
        /// <summary>The name of the scene loaded last.</summary>
        public static string SceneName { get; private set; }
        /// <summary>Exceptions that scripts threw; Unity logs them and goes on, and so does this loop.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        /// <summary>make builds the resource (with components asleep) the first time Resources.Load asks for it.</summary>
        public static void RegisterResource(string path, Func<Object> make) { resourceMakers[path] = make; resources.Remove(path); }
        public static bool HasScene(string name) { return scenes.ContainsKey(name); }

        internal static Object LoadResource(string path)
        {
            if (resources.TryGetValue(path, out var o) && o != null) return o;
            if (!resourceMakers.TryGetValue(path, out var make)) return null;
            bool was = Building;
            Building = true;
            try { o = make(); }
            finally { Building = was; }
            if (o is GameObject g) MarkAsset(g);
            resources[path] = o;
            return o;
        }

        /// <summary>Builds a prefab: an object tree that is kept out of the scene until it is instantiated.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = Building;
            Building = true;
            try { var g = build(); MarkAsset(g); return g; }
            finally { Building = was; }
        }

        static void MarkAsset(GameObject g)
        {
            g.transform.parent = null;
            g.isAsset = true;
            roots.Remove(g);
        }

        internal static void AddRoot(GameObject g) { if (!g.isAsset && !roots.Contains(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) { roots.Remove(g); }

        /// <summary>Every object of the scene (active or not), parents before children.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var r in roots.ToList())
                foreach (var g in Tree(r)) yield return g;
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            if (g.destroyed) yield break;
            yield return g;
            foreach (var c in g.transform.children.ToList())
                foreach (var d in Tree(c.gameObject)) yield return d;
        }

        // ---- the frame ----

        /// <summary>Runs one frame of dt seconds; input, if any, runs where Unity handles input (before Update).</summary>
        public static void Step(float dt, Action input = null)
        {
            Time.Advance(dt);
            RunStarts();
            // Physics comes before Update, and input is handled in the Update phase, as in Unity.
            Physics2DStep(Time.deltaTime);
            if (input != null) Guard(input);
            foreach (var mb in Behaviours().ToList())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) CallLifecycle(mb, "Update");
            StepCoroutines();
            foreach (var inv in invokes.ToList())
            {
                if (inv.at > Time.time) continue;
                invokes.Remove(inv);
                if (inv.owner != null) CallMessage(inv.owner, inv.method, null, false);
            }
            foreach (var mb in Behaviours().ToList())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) CallLifecycle(mb, "LateUpdate");
            EndOfFrame();
        }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>());
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var batch = pendingStart.ToList();
                pendingStart.Clear();
                foreach (var mb in batch)
                {
                    if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    var r = CallLifecycle(mb, "Start");
                    if (r is IEnumerator e) StartCoroutine(mb, e);
                }
            }
        }

        static void EndOfFrame()
        {
            foreach (var td in timedDestroys.ToList())
                if (td.at <= Time.time) { timedDestroys.Remove(td); destroyQueue.Add(td.obj); }
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            if (pendingScene != null)
            {
                var s = pendingScene;
                pendingScene = null;
                LoadSceneNow(s);
            }
        }

        // ---- scenes ----

        internal static void RequestScene(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            pendingScene = name;
        }

        /// <summary>Unloads the scene (all but DontDestroyOnLoad objects) and builds the named one.</summary>
        public static void LoadSceneNow(string name)
        {
            foreach (var r in roots.ToList())
                if (!r.persistent) DestroyNow(r);
            destroyQueue.Clear();
            timedDestroys.RemoveAll(t => t.obj == null);
            touching.Clear();
            SceneName = name;
            Time.levelStart = Time.time;
            Build(scenes[name]);
        }

        /// <summary>Runs build with components asleep, then wakes the new objects as a loaded scene does.</summary>
        public static void Build(Action build)
        {
            var before = new HashSet<GameObject>(SceneObjects());
            bool was = Building;
            Building = true;
            try { build(); }
            finally { Building = was; }
            if (!Building)
                foreach (var g in SceneObjects().ToList())
                    if (!before.Contains(g) && g.activeInHierarchy) WakeObject(g);
        }

        // ---- lifecycle ----

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && !Building && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void WakeObject(GameObject g)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; CallLifecycle(mb, "Awake"); }
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed)
            {
                CallLifecycle(mb, "OnEnable");
                if (!mb.started) pendingStart.Add(mb);
            }
        }

        internal static void ActivationChanged(GameObject g, bool active)
        {
            if (Building) return;
            foreach (var o in ActiveSubtree(g).ToList())
            {
                if (active) WakeObject(o);
                else
                    foreach (var mb in o.components.OfType<MonoBehaviour>().ToList())
                    {
                        StopAllCoroutines(mb);
                        if (mb.awoken && mb.enabled) CallLifecycle(mb, "OnDisable");
                    }
            }
        }

        // The objects whose activeInHierarchy follows g's: g and the descendants that are active themselves.
        static IEnumerable<GameObject> ActiveSubtree(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToList())
                if (c.gameObject.activeSelf)
                    foreach (var d in ActiveSubtree(c.gameObject)) yield return d;
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (Building || !(b is MonoBehaviour mb) || !b.gameObject.activeInHierarchy) return;
            if (enabled) Wake(mb);
            else if (mb.awoken) CallLifecycle(mb, "OnDisable");
        }

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            if (t > 0) timedDestroys.Add((obj, Time.time + t));
            else destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject g)
            {
                var all = Tree(g).ToList();
                foreach (var o in all)
                    foreach (var mb in o.components.OfType<MonoBehaviour>().ToList())
                    {
                        StopAllCoroutines(mb);
                        CancelInvoke(mb, null);
                        if (mb.awoken && mb.enabled && o.activeInHierarchy) CallLifecycle(mb, "OnDisable");
                        if (mb.awoken) CallLifecycle(mb, "OnDestroy");
                    }
                var p = g.transform.parentRef;
                if (p != null) p.children.Remove(g.transform); else roots.Remove(g);
                foreach (var o in all) { o.destroyed = true; foreach (var c in o.components) c.destroyed = true; }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    StopAllCoroutines(mb);
                    CancelInvoke(mb, null);
                    if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) CallLifecycle(mb, "OnDisable");
                    if (mb.awoken) CallLifecycle(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type t, string name)
        {
            if (methodCache.TryGetValue((t, name), out var m)) return m;
            for (var k = t; k != null && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methodCache[(t, name)] = m;
            return m;
        }

        static object CallLifecycle(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return null;
            return Invoke(mb, m, null);
        }

        /// <summary>SendMessage: reaches private methods, passing the argument where the method takes one.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg, bool requireReceiver)
        {
            var m = FindMethod(mb.GetType(), name);
            // requireReceiver is ignored, so a missing method just gives false; Unity's
            // SendMessage with RequireReceiver logs an error when nothing receives it.
            if (m == null) return false;
            var ps = m.GetParameters();
            Invoke(mb, m, ps.Length == 0 ? null : new[] { arg });
            return true;
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Report(e); }
        }

        public static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; coroutines.Remove(co); return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        // A coroutine that waits on this one goes on in the same frame.
                        co.done = true;
                        coroutines.Remove(co);
                        foreach (var parent in coroutines.Where(p => p.waitingFor == co).ToList()) Advance(parent);
                    }
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingFor = cur is WaitForSeconds w ? (object)(Time.time + w.seconds) : cur;
                return;
            }
        }

        static void StepCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                var w = co.waitingFor;
                if (w is float at && at > Time.time) continue;
                if (w is Coroutine inner && !inner.done) continue;
                if (w is WWW www) www.WaitUntilDone();
                Advance(co);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines.Where(c => c.owner == owner && c.stack.Contains(routine)).ToList())
            { co.done = true; coroutines.Remove(co); }
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            coroutines.Remove(routine);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList())
            { co.done = true; coroutines.Remove(co); }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.time + time)); }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        // ---- physics: a plain fall under gravity and trigger boxes ----

        static void Physics2DStep(float dt)
        {
            // Bodies move once per frame by the frame's scaled deltaTime, not in fixed steps of
            // Time.fixedDeltaTime as in Unity, and no FixedUpdate message is ever called.
            foreach (var rb in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
                rb.Step(dt);
            var boxes = SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && boxes[i].Overlaps(boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            foreach (var pair in now)
            {
                // Only OnTriggerEnter2D is raised, for pairs that newly overlap; Unity also sends
                // OnTriggerStay2D while a pair keeps overlapping and OnTriggerExit2D when it
                // parts, and neither is sent here.
                if (touching.Contains(pair)) continue;
                var (a, b) = pair;
                if (a == null || b == null) continue;
                Send(a.gameObject, "OnTriggerEnter2D", b);
                if (a != null && b != null) Send(b.gameObject, "OnTriggerEnter2D", a);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(GameObject g, string message, object arg)
        {
            if (g == null) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                if (mb.isActiveAndEnabled) CallMessage(mb, message, arg, false);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CloneTree(src, null, map);
            foreach (var pair in map.ToList()) CopyFields(pair.Key, pair.Value, map);
            copy.name = src.name + "(Clone)";
            copy.persistent = false;
            copy.isAsset = false;
            roots.Add(copy);
            if (position.HasValue) copy.transform.localPosition = position.Value;
            if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
            if (!Building)
                foreach (var g in Tree(copy).ToList())
                    if (g.activeInHierarchy) WakeObject(g);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false);
            map[src] = g;
            foreach (var c in src.components)
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObjectRef = g;
                g.components.Add(nc);
                map[c] = nc;
            }
            if (parent != null) { g.transform.parentRef = parent; parent.children.Add(g.transform); }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays of arrays and lists of lists pass this check too, while Unity's serializer
            // skips such nested collections.
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            // Any struct counts here, while Unity serializes a custom struct only when it is
            // marked [Serializable].
            return t.IsValueType || t.IsSerializable;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                // A null field stays null in the copy, whereas Unity's serializer gives a null
                // field of a custom serializable class a new default instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var r) ? r : o;
                case string s: return s;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(Remap(e, map));
                    return nl;
            }
            // The copy takes the value's runtime type, so a subclass instance stays a subclass;
            // Unity's plain serializer rebuilds such a field as its declared type.
            var type = v.GetType();
            if (type.IsValueType) return v;
            var n = Activator.CreateInstance(type, true);
            CopyFields(v, n, map);
            return n;
        }
    }
}
