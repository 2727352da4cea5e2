// Stand-in for the Unity engine's core (UnityEngine, UnityEngine.SceneManagement, UnityEngine.Events,
// UnityEngine.EventSystems): a plain object model and message loop, coroutines, Invoke, scenes,
// Resources, time, input, PlayerPrefs in a file, and the maths, as far as the game's scripts and the
// player use them. Nothing is drawn. Host is not Unity API: it is what the player uses to do the
// host's part (build scenes, register assets, run frames, hand on input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get { return objName; } set { objName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Gives the bare name, where Unity's Object.ToString adds the type in brackets after it,
        /// as in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Engine.CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            if (parent != null) clone.transform.SetParentRaw(parent);
            Engine.SetScene(clone, parent != null ? parent.gameObject.scene : Engine.activeScene.id);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Refresh(clone);
            return original is GameObject ? (T)(Object)clone : (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            // The object is only queued here and is destroyed in EndFrame. On destruction its
            // behaviours get OnDisable but no OnDestroy message, while Unity sends OnDestroy to
            // each destroyed behaviour.
            if (obj) Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go == null) return;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            Engine.SetScene(go, Engine.DontDestroyScene);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set { if (isEnabled == value) return; isEnabled = value; Engine.Refresh(go); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, enabledState;
        [NonSerialized] internal bool? wasVisible;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Here this just returns null for a destroyed, inactive or unloaded owner, without the
            // error Unity logs when the object is inactive.
            if (destroyed || !go.activeInHierarchy || !Engine.IsLive(go)) return null;
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines) if (c.owner == this) c.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int kind; // 0 next frame, 1 seconds, 2 end of frame, 3 fixed update, 4 another coroutine
        internal int frame;
        internal float due;
        internal Coroutine inner;

        internal void Step()
        {
            if (done) return;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.Report(e); more = false; }
            if (!more) { done = true; return; }
            object y = routine.Current;
            frame = Time.frameCount;
            if (y is WaitForSeconds w) { kind = 1; due = Time.time + w.seconds; }
            else if (y is WaitForEndOfFrame) kind = 2;
            else if (y is WaitForFixedUpdate) kind = 3;
            else if (y is Coroutine c) { kind = 4; inner = c; }
            else if (y is IEnumerator e2) { kind = 4; inner = owner.StartCoroutine(e2); }
            else kind = 0;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal int scene;
        internal bool activeSelfValue = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            var t = new Transform();
            t.go = this;
            components.Add(t);
            scene = Host.makingAsset > 0 ? Engine.AssetScene : Engine.activeScene.id;
            if (register) Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Engine.NewComponent(typeof(T), this);
            Engine.Refresh(this);
            return c;
        }

        public static GameObject Find(string name)
        {
            // Compares the whole name. Unity's GameObject.Find reads a name containing '/' as a
            // path through the hierarchy, which this loop never does.
            foreach (var o in Engine.objects)
                if (!o.destroyed && o.name == name && o.activeInHierarchy && Engine.IsLive(o)) return o;
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) { p.children.Add(this); Engine.SetScene(gameObject, p.gameObject.scene); }
            if (worldPositionStays) { position = pos; rotation = rot; }
            Engine.Refresh(gameObject);
        }

        public Vector3 lossyScale
        {
            get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition); }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 s = parentT.lossyScale, d = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string n)
        {
            // Only direct children match, and only by their exact name. Unity's Transform.Find
            // also reads '/' in the name as a path to deeper descendants.
            foreach (var c in children) if (c.name == n) return c;
            return null;
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal void SetParentRaw(Transform p)
        {
            parentT = p;
            p.children.Add(this);
        }
    }

    /// <summary>The engine's loop and registries (internal to the stand-in).</summary>
    internal static class Engine
    {
        internal const int AssetScene = -1, DontDestroyScene = -2;
        internal class SceneInfo { public int id; public string name = ""; public int buildIndex = -1; }
        internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        internal static SceneInfo activeScene = new SceneInfo { id = 0 };
        internal static int sceneCounter;
        internal static int pendingScene = -1;
        internal static bool loading;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Host.errors.Add(e);
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
        }

        internal static bool IsLive(GameObject go)
        {
            return !go.destroyed && (go.scene == DontDestroyScene || go.scene == activeScene.id);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            methods[(type, name)] = m;
            return m;
        }

        internal static bool Has(MonoBehaviour mb, string message) { return Method(mb.GetType(), message) != null; }

        internal static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), message);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (Exception e) { Report(e); }
        }

        internal static Component NewComponent(Type type, GameObject go)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            return c;
        }

        internal static void SetScene(GameObject go, int scene)
        {
            go.scene = scene;
            foreach (var c in go.transform.children) SetScene(c.gameObject, scene);
        }

        static void Walk(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var c in go.transform.children.ToList()) Walk(c.gameObject, list);
        }

        /// <summary>Brings Awake / OnEnable / OnDisable of a hierarchy up to date with its state.</summary>
        internal static void Refresh(GameObject root)
        {
            if (loading || root.destroyed) return;
            var list = new List<GameObject>();
            Walk(root, list);
            foreach (var go in list)
            {
                bool live = IsLive(go) && !go.destroyed, active = live && go.activeInHierarchy;
                if (!active)
                    foreach (var c in coroutines) if (c.owner != null && c.owner.go == go) c.done = true;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed) continue;
                    if (active && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                    if (mb.destroyed || go.destroyed) continue;
                    bool on = active && go.activeInHierarchy && mb.enabled;
                    if (on && !mb.enabledState) { mb.enabledState = true; mb.wasVisible = null; Send(mb, "OnEnable"); }
                    else if (!on && mb.enabledState) { mb.enabledState = false; Send(mb, "OnDisable"); }
                }
            }
        }

        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<(Component, Component)>();
            GameObject clone = Shell(src, map, pairs);
            foreach (var (a, b) in pairs) CopyFields(a, b, map);
            return clone;
        }

        static GameObject Shell(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
            go.activeSelfValue = src.activeSelf;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[st] = t;
            foreach (var c in src.components.Skip(1))
            {
                var n = NewComponent(c.GetType(), go);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in st.children)
            {
                GameObject cc = Shell(child.gameObject, map, pairs);
                cc.transform.SetParentRaw(t);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool stub = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool stubType = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
#pragma warning disable SYSLIB0050
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
#pragma warning restore SYSLIB0050
                    if (!stubType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).isEnabled = b.enabled;
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(MapValue(arr.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in list) copy.Add(MapValue(x, map));
                return copy;
            }
            // Values that are not a UnityEngine.Object, an array or a List<T>, such as plain class
            // instances or dictionaries, come back as is, so the original and the clone share
            // them. Unity's Instantiate gives the clone its own copy of each serialized class
            // instance and does not copy dictionaries at all.
            return v;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var list = new List<GameObject>();
                Walk(go, list);
                go.activeSelfValue = false;
                Refresh(go);
                foreach (var g in list)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.enabledState) { mb.enabledState = false; Send(mb, "OnDisable"); }
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        internal static void Frame()
        {
            Input.BeginFrame();
            Time.frameCount++;
            // Each frame advances time by exactly fixedDeltaTime times timeScale, so deltaTime
            // never varies, where in Unity it is the real length of the frame. At a timeScale of
            // 0.5, deltaTime is 0.01: fixedAccum reaches 0.02 only every second frame, so
            // FixedUpdate runs every other frame.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            fixedAccum += Time.deltaTime;
            RunStarts();
            while (fixedAccum >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedAccum -= Time.fixedDeltaTime;
                float dt = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var mb in LiveBehaviours("FixedUpdate")) if (Runs(mb) && mb.started) Send(mb, "FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                Resume(3);
                Time.deltaTime = dt;
            }
            RunStarts();
            // Only Update is sent here. The loop sends no LateUpdate, while Unity calls LateUpdate
            // after Update each frame.
            foreach (var mb in LiveBehaviours("Update")) if (Runs(mb) && mb.started) Send(mb, "Update");
            Resume(0);
            RunInvokes();
            CheckVisibility();
            Resume(2);
            EndFrame();
        }

        static float fixedAccum;

        /// <summary>Start runs once, before the first FixedUpdate or Update of a behaviour.</summary>
        static void RunStarts()
        {
            for (int guard = 0; guard < 10; guard++)
            {
                var pending = behaviours.Where(mb => !mb.started && mb.enabledState && Runs(mb)).ToList();
                if (pending.Count == 0) break;
                foreach (var mb in pending) if (!mb.started && Runs(mb)) { mb.started = true; Send(mb, "Start"); }
            }
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabledState && mb.go.activeInHierarchy && IsLive(mb.go); }

        static List<MonoBehaviour> LiveBehaviours(string message)
        {
            behaviours.RemoveAll(b => b.destroyed);
            return behaviours.Where(b => b.enabledState && Has(b, message)).ToList();
        }

        static void Resume(int phase)
        {
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                bool go = phase == 0 ? c.frame < Time.frameCount && (c.kind == 0 || (c.kind == 1 && Time.time >= c.due - 1e-4f) || (c.kind == 4 && (c.inner == null || c.inner.done)))
                        : phase == c.kind;
                if (go) c.Step();
            }
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToList())
            {
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (Time.time < inv.due - 1e-4f) continue;
                if (inv.repeat < 0) invokes.Remove(inv); else inv.due += Math.Max(inv.repeat, 0.0001f);
                MethodInfo m = Method(inv.owner.GetType(), inv.method);
                if (m == null) { Debug.Log("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called."); continue; }
                Send(inv.owner, inv.method);
            }
        }

        static void CheckVisibility()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            foreach (var mb in LiveBehaviours("OnBecameInvisible"))
            {
                if (!Runs(mb)) continue;
                // Visibility here is the object's position against the main camera's view, with
                // one unit to spare on each side. Unity decides it from a Renderer's bounds
                // against every camera, and only for objects that have a Renderer.
                bool visible = cam.Sees(mb.transform.position);
                if (mb.wasVisible == true && !visible) { mb.wasVisible = false; Send(mb, "OnBecameInvisible"); }
                else mb.wasVisible = visible;
            }
        }

        internal static void EndFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var q = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in q) DestroyNow(o);
            }
            objects.RemoveAll(o => o.destroyed);
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadNow(index);
                EndFrame();
            }
            Input.EndFrame();
        }

        internal static void LoadNow(int index)
        {
            foreach (var go in objects.Where(o => o.scene == activeScene.id && o.transform.parent == null).ToList()) DestroyNow(go);
            objects.RemoveAll(o => o.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            Host.Scene s = Host.scenes[index];
            activeScene = new SceneInfo { id = ++sceneCounter, name = s.name, buildIndex = index };
            loading = true;
            try { s.build(); }
            catch (Exception e) { Report(e); }
            finally { loading = false; }
            foreach (var go in objects.Where(o => o.scene == activeScene.id && o.transform.parent == null).ToList()) Refresh(go);
        }
    }

    /// <summary>The host's hooks: what the player does in place of the Unity runtime. Not Unity API.</summary>
    public static class Host
    {
        internal class Scene { public string name; public Action build; }
        internal static readonly Dictionary<int, Scene> scenes = new Dictionary<int, Scene>();
        internal static readonly Dictionary<string, Func<Object>> resourceMakers = new Dictionary<string, Func<Object>>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static int makingAsset;
        /// <summary>Exceptions the scripts threw (each is printed as it comes, as Unity's console would).</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static void RegisterScene(int buildIndex, string name, Action build) { scenes[buildIndex] = new Scene { name = name, build = build }; }
        public static void RegisterResource(string path, Func<Object> make) { resourceMakers[path] = make; }

        /// <summary>Builds a prefab: objects made inside are assets, which never wake; their clones do.</summary>
        public static T Asset<T>(Func<T> build)
        {
            makingAsset++;
            try { return build(); }
            finally { makingAsset--; }
        }

        /// <summary>Starts the program on a scene of the build list, as the player starts on its first scene.</summary>
        public static void Start(int buildIndex)
        {
            Engine.LoadNow(buildIndex);
            Engine.EndFrame();
        }

        public static void Frame() { Engine.Frame(); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.fixedDeltaTime);
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        /// <summary>Every live object of the loaded scenes, in creation order.</summary>
        public static IEnumerable<GameObject> Objects() { return Engine.objects.Where(o => !o.destroyed && Engine.IsLive(o)).ToList(); }

        public static IEnumerable<Component> Components(GameObject go) { return go.components.Where(c => !c.destroyed); }

        /// <summary>Forgets everything: scenes, objects, time, input and the PlayerPrefs cache (for a fresh start in one process).</summary>
        public static void Reset()
        {
            foreach (var o in Engine.objects) { o.destroyed = true; foreach (var c in o.components) c.destroyed = true; }
            Engine.objects.Clear(); Engine.behaviours.Clear(); Engine.coroutines.Clear(); Engine.invokes.Clear(); Engine.destroyQueue.Clear();
            Engine.activeScene = new Engine.SceneInfo { id = ++Engine.sceneCounter };
            Engine.pendingScene = -1;
            scenes.Clear(); resourceMakers.Clear(); resources.Clear(); errors.Clear();
            Time.time = 0; Time.timeScale = 1; Time.frameCount = 0;
            Input.Reset();
            PlayerPrefs.Forget();
            Physics2D.Reset();
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            if (Host.resources.TryGetValue(path, out var o) && o) return o;
            if (!Host.resourceMakers.TryGetValue(path, out var make)) return null;
            o = Host.Asset(make);
            Host.resources[path] = o;
            return o;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only, where Unity's Time.fixedDeltaTime defaults to 0.02 but can
        /// be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Only a few keys, numbered from 0 in declaration order. Unity's KeyCode values follow
    /// character codes (A is 97, Escape is 27), so casting between ints and keys does not give
    /// Unity's results.
    /// </summary>
    public enum KeyCode { None, A, B, C, M, N, P, Q, Escape, Alpha1, Alpha2, Alpha3 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }

        /// <summary>Host: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) { next.Add(key); }
        /// <summary>Host: puts a finger on the screen (Began for one frame, then Stationary).</summary>
        public static void Touch(Vector2 position)
        {
            touchList.Clear();
            touchList.Add(new Touch { position = position, phase = TouchPhase.Began, fingerId = 0 });
        }
        /// <summary>Host: lifts the finger (Ended for one frame).</summary>
        public static void Untouch()
        {
            for (int i = 0; i < touchList.Count; i++) { var t = touchList[i]; t.phase = TouchPhase.Ended; touchList[i] = t; }
        }

        internal static void BeginFrame() { down.Clear(); foreach (var k in next) down.Add(k); next.Clear(); }
        internal static void EndFrame()
        {
            down.Clear();
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < touchList.Count; i++) { var t = touchList[i]; t.phase = TouchPhase.Stationary; touchList[i] = t; }
        }
        internal static void Reset() { down.Clear(); next.Clear(); touchList.Clear(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (values != null && loadedFrom == file) return values;
            values = new Dictionary<string, string>();
            loadedFrom = file;
            if (File.Exists(file))
                foreach (var line in File.ReadAllLines(file))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            return values;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values().TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { Values()[key] = value.ToString(CultureInfo.InvariantCulture); }
        /// <summary>
        /// Newlines become spaces so that each entry stays on one line of the tab-separated file.
        /// Unity's PlayerPrefs keeps the string as given.
        /// </summary>
        public static void SetString(string key, string value) { Values()[key] = value.Replace('\n', ' '); }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        /// <summary>
        /// Writes every key to PlayerPrefs.txt. This is the only place the file is written, while
        /// Unity also saves PlayerPrefs on its own when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"), Values().Select(kv => kv.Key + "\t" + kv.Value));
        }
        internal static void Forget() { values = null; loadedFrom = null; }
    }

    public static class Application
    {
        /// <summary>
        /// Defaults to a "save" folder under the working directory, and the host can set the path,
        /// which creates the folder. Unity's persistentDataPath is a read-only, per-platform path.
        /// </summary>
        static string path = Path.Combine(Directory.GetCurrentDirectory(), "save");
        /// <summary>The save folder (settable by the host).</summary>
        public static string persistentDataPath { get { return path; } set { path = value; Directory.CreateDirectory(value); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, where Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing, where Unity vibrates the device on handheld platforms.
        /// </summary>
        public static void Vibrate() { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (var o in Engine.objects)
                    if (o.tag == "MainCamera" && o.activeInHierarchy && Engine.IsLive(o)) { var c = o.GetComponent<Camera>(); if (c && c.enabled) return c; }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            // Treats the camera as orthographic and unrotated: the point is scaled by
            // orthographicSize and the fixed 16:9 aspect, then shifted by the camera's position.
            // Unity uses the camera's full projection and rotation. With the camera at the origin
            // and size 5, screen point (1280, 720) gives x = 0.5 * 2 * 5 * 1.778 ≈ 8.89 and y = 5.
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        internal bool Sees(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) <= orthographicSize * aspect + 1 && Math.Abs(p.y - c.y) <= orthographicSize + 1;
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Animator : Behaviour
    {
        /// <summary>The state last played.</summary>
        public string state = "";
        /// <summary>
        /// Only records the state name. Nothing is animated and no animation events fire, unlike
        /// Unity's Animator.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public AudioClip lastOneShot;
        /// <summary>
        /// isPlaying becomes true whenever a clip is set and stays true until Stop. Unity clears it
        /// when a non-looping clip finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Only records the clip in lastOneShot, a field Unity's AudioSource does not have. No
        /// sound plays.
        /// </summary>
        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Renderer : Component { public string sortingLayerName = "Default"; }
    public class MeshRenderer : Renderer { }
    public class LineRenderer : Renderer { public int positionCount; }
    public class ParticleSystem : Component { public Color startColor = Color.white; }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Rad2Deg = 57.29578f;
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>
        /// Wraps System.Random, so the same seed gives a different sequence from Unity's own
        /// generator.
        /// </summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// NextDouble is always below 1, so max itself never comes out, while Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1) return v;
                }
            }
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }
        public static Vector2 down { get { return new Vector2(0, -1); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? new Vector2(x / m, y / m) : zero; } }
        public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector2 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            if (m <= maxDistanceDelta || m == 0) return target;
            return current + d / m * maxDistanceDelta;
        }

        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            smoothTime = Math.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime, dt = Time.deltaTime;
            float x = omega * dt, exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            Vector3 change = current - target;
            Vector3 temp = (currentVelocity + change * omega) * dt;
            currentVelocity = (currentVelocity - temp * omega) * exp;
            Vector3 output = target + (change + temp) * exp;
            if (Dot(target - current, output - target) > 0) { output = target; currentVelocity = (output - target) / Math.Max(dt, 1e-5f); }
            return output;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            axis = axis.normalized;
            double h = angle * Math.PI / 360.0;
            float s = (float)Math.Sin(h);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
        }

        /// <summary>Unity's order: z, then x, then y.</summary>
        public static Quaternion Euler(Vector3 e)
        {
            return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
        }

        public Vector3 eulerAngles
        {
            get
            {
                // Inverse of Euler (Y * X * Z).
                double sinX = 2.0 * (w * x - y * z);
                double ex = Math.Abs(sinX) >= 1 ? Math.PI / 2 * Math.Sign(sinX) : Math.Asin(sinX);
                double ey = Math.Atan2(2.0 * (w * y + x * z), 1 - 2.0 * (x * x + y * y));
                double ez = Math.Atan2(2.0 * (w * z + x * y), 1 - 2.0 * (x * x + z * z));
                return new Vector3(Deg(ex), Deg(ey), Deg(ez));
            }
        }

        static float Deg(double r)
        {
            double d = r * 180 / Math.PI;
            d %= 360; if (d < 0) d += 360;
            if (d > 359.9995) d = 0;
            return (float)d;
        }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            Vector3 r = Vector3.Cross(upwards, f);
            if (r.sqrMagnitude < 1e-10f) return identity;
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            Quaternion q;
            if (trace > 0)
            {
                float s = (float)Math.Sqrt(trace + 1) * 2;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2;
                q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2;
                q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
            }
            return q;
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
            double wa, wb;
            if (dot > 0.9995f) { wa = 1 - t; wb = t; }
            else
            {
                double th = Math.Acos(dot), s = Math.Sin(th);
                wa = Math.Sin((1 - t) * th) / s; wb = Math.Sin(t * th) / s;
            }
            var q = new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene.name, buildIndex = Engine.activeScene.buildIndex }; }
        /// <summary>Loads the scene of the build list at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (var c in calls.ToList()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg) { foreach (var c in calls.ToList()) c(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector2 position { get; set; } }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}
