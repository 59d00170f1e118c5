// Plain stand-in for the Unity engine, not the real thing: objects, components, the behaviour
// life cycle, time, resources and scenes. Nothing is rendered; the host runs it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        private string _name;
        public virtual string name { get => _name; set => _name = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// ToString gives the bare name, while Unity's adds the type in parentheses after it.
        /// </summary>
        public override string ToString() => name;

        // Takes effect at the end of the frame, or t seconds of game time later.
        public static void Destroy(Object obj, float t = 0) { if (obj) Engine.destroyQueue.Add((obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        /// <summary>
        /// For a child this keeps the child's whole root, while Unity's DontDestroyOnLoad works
        /// only on root objects and warns for any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) => Engine.Root(obj).keep = true;

        public static T FindObjectOfType<T>() => Engine.Active<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() => Engine.Active<T>();

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Engine.Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Clone(original, parent, false, position, rotation);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool asset, keep;
        private bool _active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var type in components) AddComponent(type);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = new Transform { go = this };
            this.components.Add(transform);
            if (!asset) Engine.objects.Add(this);
        }

        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (_active == value) return;
            var was = activeInHierarchy;
            _active = value;
            if (!asset && was != activeInHierarchy) Engine.Activate(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in req.types)
                    if (GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (!asset && activeInHierarchy && c is Behaviour b) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Engine.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();
        /// <summary>
        /// includeInactive is ignored, so components on inactive ancestors are returned too, while
        /// Unity skips them unless includeInactive is true.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            for (var t = transform; t != null; t = t.parent) found.AddRange(t.gameObject.components.OfType<T>());
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A method that no behaviour defines is skipped without a word, while Unity's default
            // SendMessage logs an error when nothing receives it.
            foreach (var b in components.OfType<Behaviour>().ToArray()) b.Call(methodName, value);
        }

        /// <summary>
        /// Only an exact name matches, while Unity's Find also takes a path through the hierarchy
        /// separated by slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string tag) => go.CompareTag(tag);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => go.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        [NonSerialized] internal bool awoken, started;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && go.activeInHierarchy) Call(value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => _enabled && go.activeInHierarchy;

        // Calls a message method the way the engine does: found by name, public or private, with
        // no parameter or one; an exception is logged and the frame goes on.
        internal object Call(string method, object arg = null)
        {
            var m = Engine.Method(GetType(), method);
            if (m == null) return null;
            try { return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            // On an inactive object the routine is not added and never runs, and nothing is
            // logged, while Unity refuses to start it and logs an error.
            if (Engine.Resume(c)) Engine.coroutines.Add(c);
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
    }

    // Positions are kept relative to the parent's position; the parent's rotation and scale are
    // not applied to children.
    public class Transform : Component
    {
        [NonSerialized] private Transform _parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Transform parent { get => _parent; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var world = position;
            var was = go.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays) position = world;
            if (!go.asset && was != go.activeInHierarchy) Engine.Activate(go, !was);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
    }

    // Assets come from what the host registered under a path, as the engine reads them from the
    // project's Resources folders; a path with nothing registered loads null.
    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out var o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static T[] LoadAll<T>(string path) where T : Object =>
            Engine.resources.Where(e => e.Key.StartsWith(path + "/")).OrderBy(e => e.Key, StringComparer.Ordinal).Select(e => e.Value).OfType<T>().ToArray();
    }

    public static class Application
    {
        public static bool isPlaying => true;
        public static string persistentDataPath { get; internal set; } = Path.GetTempPath();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    /// <summary>
    /// The host's side of the engine: start, run frames, register assets and scene builders,
    /// and reset to a clean engine.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneName = string.Empty;
        private static float fixedTime;
        private static List<(FieldInfo field, object value, object[] items)> statics;

        /// Points the persistent data folder at dataPath and runs every [RuntimeInitializeOnLoadMethod] method once.
        public static void Start(string dataPath)
        {
            // The scripts' static fields are recorded before any script runs.
            if (statics == null) ReloadScripts();
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            foreach (var m in Scripts().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) m.Invoke(null, null);
        }

        public static void Register(string path, Object asset) => resources[path] = asset;
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// A prefab: an asset object outside the scene, whose behaviours stay asleep until instantiated.
        public static GameObject Prefab(string name, Transform parent = null)
        {
            var go = new GameObject(name, true);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// Runs one frame of deltaTime seconds: starts, fixed steps with physics, updates,
        /// coroutines, invokes, then the destroys that are due.
        public static void Step(float deltaTime = 0.02f)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Starts();
            // Every fixed step that is due runs, with no cap, while Unity limits how far it
            // catches up by Time.maximumDeltaTime.
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                var dt = Time.deltaTime;
                // Only deltaTime is switched for the fixed step, so Time.time keeps the frame's
                // value, while Unity reports Time.fixedTime inside FixedUpdate.
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var b in Live()) b.Call("FixedUpdate");
                foreach (var rb in Active<Rigidbody>()) rb.Step(Time.fixedDeltaTime);
                Time.deltaTime = dt;
            }
            Starts();
            // No LateUpdate pass follows, unlike Unity, which calls LateUpdate on every live
            // behaviour after Update each frame.
            foreach (var b in Live()) b.Call("Update");
            // The layout pass sizes the active layout groups.
            foreach (var g in Active<UI.GridLayoutGroup>().Where(g => g.enabled)) g.CalculateLayoutInputHorizontal();
            foreach (var c in coroutines.ToArray())
                if (c.frame < Time.frameCount && !Resume(c)) coroutines.Remove(c);
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (i.owner) i.owner.Call(i.method);
            }
            foreach (var d in destroyQueue.Where(d => d.time <= Time.time).ToArray())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
        }

        /// Destroys every object, forgets assets and scenes, and resets time and the scripts'
        /// static fields, as a fresh start of the player would.
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(g);
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
            resources.Clear(); scenes.Clear();
            sceneName = string.Empty;
            Time.time = Time.deltaTime = fixedTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Random.InitState(0);
            RenderTexture.active = null;
            Rewired.ReInput.Reset();
            Steamworks.SteamUserStats.Reset();
            ReloadScripts();
        }

        // Puts the scripts' static fields back to the values they had before any script ran, as
        // the engine's reload of the scripting domain does; the first call records them.
        private static void ReloadScripts()
        {
            if (statics == null)
            {
                statics = new List<(FieldInfo, object, object[])>();
                foreach (var t in Scripts().Where(t => !t.ContainsGenericParameters))
                {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
                    {
                        var v = f.GetValue(null);
                        statics.Add((f, v, v is IDictionary d ? d.Keys.Cast<object>().Select(k => (object)new DictionaryEntry(k, d[k])).ToArray() : (v as IList)?.Cast<object>().ToArray()));
                    }
                }
                return;
            }
            foreach (var (f, v, items) in statics)
            {
                if (!f.IsInitOnly) f.SetValue(null, v);
                if (v is Array a) Array.Copy(items, a, items.Length);
                else if (v is IList l) { l.Clear(); foreach (var i in items) l.Add(i); }
                else if (v is IDictionary d) { d.Clear(); foreach (DictionaryEntry e in items) d.Add(e.Key, e.Value); }
            }
        }

        /// <summary>
        /// The old objects are destroyed and the new scene is built during this call, while Unity's
        /// SceneManager.LoadScene takes effect only in the next frame.
        /// </summary>
        internal static void LoadScene(string name)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToArray()) DestroyNow(g);
            // A scene loaded by its path is named after its file, as in the engine.
            sceneName = Path.GetFileName(name);
            if (scenes.TryGetValue(sceneName, out var build)) build();
        }

        private static IEnumerable<Type> Scripts()
        {
            try { Assembly.Load("Assembly-CSharp"); } catch (FileNotFoundException) { }
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Assembly-CSharp").SelectMany(a => a.GetTypes());
        }

        // The components of type T on active objects, taken before any of them runs.
        internal static T[] Active<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        private static Behaviour[] Live() => Active<Behaviour>().Where(b => b.started && b.enabled).ToArray();

        private static void Starts()
        {
            foreach (var b in Active<Behaviour>())
            {
                if (b.started || !b.awoken || !b.enabled || !b) continue;
                b.started = true;
                if (b.Call("Start") is IEnumerator routine) ((MonoBehaviour)b).StartCoroutine(routine);
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = found;
        }

        // Moves a coroutine on to its next yield; false when it has ended or its object is gone.
        internal static bool Resume(Coroutine c)
        {
            if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) return false;
            c.frame = Time.frameCount;
            // The value the routine yields is ignored, so every yield waits exactly one frame,
            // including a WaitForSeconds, which Unity holds for its seconds.
            try { return !(c.done = !c.routine.MoveNext()); }
            catch (Exception e) { Debug.LogException(e); return false; }
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                b.Call("Awake");
            }
            if (b.enabled && b) b.Call("OnEnable");
        }

        // Runs Awake/OnEnable or OnDisable on the behaviours whose object changed activeInHierarchy.
        internal static void Activate(GameObject go, bool active)
        {
            foreach (var g in Tree(go).Where(g => ActiveBelow(g, go)).ToArray())
                foreach (var b in g.components.OfType<Behaviour>().ToArray())
                {
                    if (active) Wake(b);
                    else if (b.awoken && b.enabled) b.Call("OnDisable");
                }
        }

        private static bool ActiveBelow(GameObject g, GameObject top)
        {
            for (var t = g.transform; t.gameObject != top; t = t.parent)
                if (!t.gameObject.activeSelf) return false;
            return true;
        }

        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

        internal static GameObject Root(Object obj)
        {
            var t = (obj as GameObject)?.transform ?? ((Component)obj).transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                var tree = Tree(go).ToArray();
                foreach (var g in tree.Where(g => g.activeInHierarchy))
                    foreach (var b in g.components.OfType<Behaviour>().Where(b => b.awoken && b.enabled).ToArray()) b.Call("OnDisable");
                foreach (var b in tree.SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.awoken).ToArray()) b.Call("OnDestroy");
                go.transform.parent?.children.Remove(go.transform);
                foreach (var g in tree)
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    objects.Remove(g);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (b.isActiveAndEnabled) b.Call("OnDisable");
                    b.Call("OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (!(obj is Component)) obj.destroyed = true;
        }

        // A deep copy of the original's object and children with their serialized fields; references
        // into the copied hierarchy point at the copies.
        internal static T Clone<T>(T original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            var t = copy.transform;
            if (parent != null)
            {
                t.SetParent(parent, false);
                if (worldPositionStays) t.position = source.transform.position;
            }
            else t.localPosition = source.transform.position;
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            if (copy.activeInHierarchy) Activate(copy, true);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.go = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            var stub = typeof(Object).Assembly;
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    if (t.Assembly != stub && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array a)
            {
                var b = (Array)a.Clone();
                for (var i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
                return b;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var l = (IList)Activator.CreateInstance(value.GetType());
                foreach (var e in list) l.Add(Remap(e, map));
                return l;
            }
            // Any other reference, such as an instance of a plain [Serializable] class, is
            // returned as is, so the clone shares it with the original, while Unity's Instantiate
            // gives the clone its own copy.
            return value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
        // Destroys the objects not kept by DontDestroyOnLoad, makes the scene active and runs the
        // builder the host registered for it.
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
