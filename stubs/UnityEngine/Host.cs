// Stand-in for the Unity engine's player loop. Host is stand-in only: the example program (the host)
// registers scene builders, loads the first scene and runs frames. Each frame follows Unity's order:
// Start, physics and triggers, Update, Invoke, coroutines, animation events, end of frame, destroys,
// scene loads. Messages are found by name, private or not, and an exception in one is logged and the
// frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>
        /// Every frame is this long, so deltaTime is the same each frame (times timeScale). In
        /// Unity it is the measured length of the last frame.
        /// </summary>
        public static float frameTime = 1f / 60f;
        public static TextWriter Out = Console.Out;
        public static readonly List<string> errors = new List<string>();
        public static bool QuitRequested;

        internal static int frame;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string pendingScene;
        static AsyncOperation pendingOperation;
        internal static Scene activeScene;
        static int sceneHandle;

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        #region Host entry points

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void LoadFirstScene(string name) { LoadNow(name); }

        // A prefab asset: built like any object but kept out of the scene, the loop and scene loads.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.asset = true;
            return go;
        }

        public static IEnumerable<GameObject> Objects() { return LiveObjects(); }

        public static string ActiveSceneName { get { return activeScene.name; } }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / frameTime - 1e-4));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.Advance(frameTime);
            RunLater();
            foreach (Behaviour b in Behaviours())
            {
                if (!b.started && b.awoken && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
                {
                    b.started = true;
                    if (b is MonoBehaviour mono)
                    {
                        object result = Send(mono, "Start");
                        if (result is IEnumerator routine) StartCoroutine(mono, routine);
                    }
                }
            }
            Physics2D.Step(Time.deltaTime);
            Input.BeginFrame();
            foreach (Behaviour b in Behaviours())
            {
                if (b is MonoBehaviour mono && b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Send(mono, "Update");
            }
            RunInvocations();
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.waitingFor is WaitForEndOfFrame || c.waitingFor is Coroutine) continue;
                if (frame >= c.resumeFrame && Time.time >= c.resumeTime) Step(c);
            }
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && (!(c is Behaviour b) || b.enabled)) c.EngineUpdate();
                }
            }
            AdvanceSceneLoad();
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.waitingFor is WaitForEndOfFrame) Step(c);
            }
            ProcessDestroyQueue();
            if (pendingScene != null && (pendingOperation == null || pendingOperation.progress >= 0.9f)) LoadPending();
        }

        public static void Quit()
        {
            foreach (Behaviour b in Behaviours())
            {
                if (b is MonoBehaviour mono && b.gameObject.activeInHierarchy) Send(mono, "OnApplicationQuit");
            }
            QuitRequested = true;
        }

        public static void Log(string message) { Out.WriteLine(message); }

        #endregion

        #region Objects and lifecycle

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && !go.IsAsset) yield return go;
            }
        }

        static List<Behaviour> Behaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in LiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is Behaviour b) list.Add(b);
                }
            }
            return list;
        }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (c is Behaviour b && !building && !go.IsAsset && go.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                if (b is MonoBehaviour mono) Send(mono, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) EnabledChanged(b, true);
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (b.isOn == enabled) return;
            b.isOn = enabled;
            if (enabled)
            {
                b.EngineEnable();
                if (b is MonoBehaviour mono) Send(mono, "OnEnable");
            }
            else
            {
                if (b is MonoBehaviour mono) Send(mono, "OnDisable");
                b.EngineDisable();
            }
        }

        // Called when go's activeInHierarchy changed: wakes or disables it and every child that follows it.
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (building || go.IsAsset) return;
            foreach (GameObject each in Subtree(go, true))
            {
                foreach (Component c in each.components.ToArray())
                {
                    if (!(c is Behaviour b)) continue;
                    if (nowActive) Wake(b);
                    else if (b.awoken && b.enabled) EnabledChanged(b, false);
                }
                if (!nowActive) StopCoroutines(each);
            }
        }

        static List<GameObject> Subtree(GameObject go, bool onlySelfActive)
        {
            List<GameObject> list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
            {
                foreach (Transform child in list[i].transform.children)
                {
                    if (!onlySelfActive || child.gameObject.activeSelf) list.Add(child.gameObject);
                }
            }
            return list;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!obj.destroyQueued)
            {
                obj.destroyQueued = true;
                destroyQueue.Add(obj);
            }
        }

        static void ProcessDestroyQueue()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c) DestroyComponent(c);
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.activeInHierarchy) ActiveChanged(go, false);
            foreach (GameObject each in Subtree(go, false))
            {
                foreach (Component c in each.components)
                {
                    if (c is MonoBehaviour mono && mono.awoken) Send(mono, "OnDestroy");
                    c.destroyed = true;
                }
                StopCoroutines(each);
                each.destroyed = true;
                objects.Remove(each);
            }
            Transform parent = go.transform.parentValue;
            if (parent != null) parent.children.Remove(go.transform);
        }

        /// <summary>
        /// Unlike Unity, destroying a single component sends it no OnDestroy and leaves its
        /// coroutines running. Only OnDisable goes out, and only if the component was awake,
        /// enabled and active.
        /// </summary>
        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.awoken && b.enabled && b.gameObject.activeInHierarchy) EnabledChanged(b, false);
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        #endregion

        #region Messages

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0)) found = m;
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        // Calls a message on one behaviour; returns what it returned, or null when it has none.
        internal static object Send(Component target, string name, object argument = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] parameters = m.GetParameters();
            object[] args = parameters.Length == 0 ? null : new[] { argument ?? DefaultOf(parameters[0].ParameterType) };
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ReportError(e.InnerException, target.GetType().Name + "." + name);
                return null;
            }
        }

        static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        internal static void ReportError(Exception e, string where)
        {
            string message = e.GetType().Name + ": " + e.Message + " (in " + where + ")";
            errors.Add(message + Environment.NewLine + e.StackTrace);
            Log(message);
        }

        // SendMessage to every behaviour on the object, as animation events and Unity messages go.
        internal static void SendToObject(GameObject go, string name, object argument = null)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mono && !c.destroyed) Send(mono, name, argument);
            }
        }

        #endregion

        #region Coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool moved;
            try
            {
                moved = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                ReportError(e, c.owner.GetType().Name + " coroutine");
                moved = false;
            }
            if (c.done) return;
            if (!moved)
            {
                Finish(c);
                return;
            }
            object y = c.routine.Current;
            c.waitingFor = y;
            c.resumeFrame = frame + 1;
            c.resumeTime = 0;
            // Any other yielded value, an AsyncOperation among them, resumes on the next frame,
            // while Unity holds a coroutine on an AsyncOperation until it is done. For example, a
            // LoadSceneAsync yielded on frame N resumes on N+1 at progress 0.3, before the scene
            // loads at the end of N+2.
            if (y is WaitForSeconds wait) c.resumeTime = Time.time + wait.seconds;
            else if (y is Coroutine child) WaitFor(c, child);
            else if (y is IEnumerator nested) WaitFor(c, StartCoroutine(c.owner, nested));
        }

        static void WaitFor(Coroutine c, Coroutine child)
        {
            if (child == null || child.done) c.waitingFor = null;
            else child.parent = c;
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
            if (c.parent != null && !c.parent.done) Step(c.parent);
        }

        // all: every coroutine of the owner, as StopAllCoroutines does.
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine, bool all = false)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == owner && (all || c.routine == routine))
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
            }
        }

        static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if ((object)c.owner.gameObject == go)
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        static void RunInvocations()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (i.owner.destroyed)
                {
                    invocations.Remove(i);
                    continue;
                }
                if (Time.time < i.due) continue;
                if (i.repeat > 0) i.due += i.repeat;
                else invocations.Remove(i);
                Send(i.owner, i.method);
            }
        }

        // Stand-ins' own delayed work (an ad that finishes loading), on real time.
        internal static void Later(float seconds, Action action)
        {
            later.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + seconds, action));
        }

        static void RunLater()
        {
            foreach (KeyValuePair<float, Action> entry in later.ToArray())
            {
                if (Time.realtimeSinceStartup < entry.Key) continue;
                later.Remove(entry);
                entry.Value();
            }
        }

        #endregion

        #region Scenes

        internal static void RequestLoad(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingOperation = operation;
        }

        static void AdvanceSceneLoad()
        {
            if (pendingOperation != null && pendingOperation.progress < 0.9f)
            {
                // Progress rises by 0.3 a frame whatever the scene holds, while Unity's follows
                // the real loading work. A load requested on frame N reads 0.3, 0.6 and 0.9 at the
                // ends of N, N+1 and N+2, and the scene loads at the end of N+2.
                pendingOperation.progress = Math.Min(0.9f, pendingOperation.progress + 0.3f);
            }
        }

        static void LoadPending()
        {
            string name = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            foreach (GameObject go in LiveObjects())
            {
                if (go.transform.parentValue == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
            }
            LoadNow(name);
            if (operation != null)
            {
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        static void LoadNow(string name)
        {
            // An unregistered name throws out of Frame after LoadPending has already destroyed the
            // old scene's root objects. Unity instead logs an error and keeps the current scene.
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("No scene is registered under '" + name + "'");
            activeScene = new Scene(name, ++sceneHandle);
            int first = objects.Count;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
            {
                if (go.destroyed || go.IsAsset || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b) Wake(b);
                }
            }
        }

        #endregion

        #region Instantiate

        internal static T Instantiate<T>(T original, Transform parent, bool worldSpace, Action<Transform> place) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            }
            if (parent != null)
            {
                if (worldSpace)
                {
                    clone.transform.position = source.transform.position;
                    clone.transform.rotation = source.transform.rotation;
                }
                clone.transform.SetParent(parent, worldSpace);
            }
            if (place != null) place(clone.transform);
            if (!building && clone.activeInHierarchy)
            {
                foreach (GameObject each in Subtree(clone, true))
                {
                    foreach (Component c in each.components.ToArray())
                    {
                        if (c is Behaviour b) Wake(b);
                    }
                }
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            bool wasBuilding = building;
            building = true;
            GameObject clone = new GameObject(source.name);
            building = wasBuilding;
            clone.activeSelfValue = source.activeSelfValue;
            clone.tag = source.tag;
            clone.layer = source.layer;
            map[source] = clone;
            Transform from = source.transform;
            if (from is RectTransform rect) ((RectTransform)clone.AddComponent(typeof(RectTransform))).sizeDelta = rect.sizeDelta;
            Transform to = clone.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.parentValue = to;
                to.children.Add(childClone.transform);
            }
            return clone;
        }

        #endregion

        #region Serialization

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.IsInterface || f.FieldType.IsPointer) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f)) yield return f;
                }
            }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        // Unity's loader never leaves a serialized string, array, list or [Serializable] class null.
        internal static void SetSerializedDefaults(object target, int depth = 0)
        {
            if (depth > 6) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    object value = Activator.CreateInstance(t, true);
                    SetSerializedDefaults(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        // Serialized values are copied; references into the copied hierarchy point at the copies.
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsValueType || value is string) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            // Dictionaries are copied here entry by entry. Unity does not serialize Dictionary
            // fields, so in Unity a clone's LevelMonsterDictionary or MonsterDictionary field is
            // not copied from the original.
            if (value is IDictionary dictionary)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(t, true);
                foreach (DictionaryEntry e in dictionary) copy[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                return copy;
            }
            if (value is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (IsSerializableClass(t))
            {
                object copy = Activator.CreateInstance(t, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        #endregion
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
        public static float realtimeSinceStartup;

        internal static void Advance(float frameTime)
        {
            realtimeSinceStartup += frameTime;
            deltaTime = frameTime * timeScale;
            time += deltaTime;
        }
    }

    public struct Touch { }

    public static class Input
    {
        static Vector3 pointer;
        static bool held, wasHeld, down;
        static readonly HashSet<KeyCode> keysQueued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        // Stand-in only: the host sets the pointer (mouse or finger) before a frame.
        public static void SetPointer(Vector2 position, bool isHeld)
        {
            pointer = new Vector3(position.x, position.y, 0);
            held = isHeld;
        }

        // Stand-in only: a key pressed before the next frame.
        public static void PressKey(KeyCode key) { keysQueued.Add(key); }

        internal static void BeginFrame()
        {
            down = held && !wasHeld;
            wasHeld = held;
            keysDown.Clear();
            keysDown.UnionWith(keysQueued);
            keysQueued.Clear();
        }

        public static Vector3 mousePosition { get { return pointer; } }
        /// <summary>
        /// There are never any touches. The host's pointer reaches the game only through
        /// mousePosition and the mouse calls for button 0. GetMouseButton and GetMouseButtonDown
        /// read false for every other button, which Unity would report.
        /// </summary>
        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    // The main camera is orthographic at z = -10 and maps screen points one to one onto the world.
    public class Camera : Behaviour
    {
        static Camera mainCamera;

        public static Camera main
        {
            get
            {
                // Unity's Camera.main gives null when no enabled camera is tagged MainCamera. This
                // stub creates a camera on first use and keeps it across scene loads, and never
                // takes a camera that a scene adds as main.
                if (!mainCamera)
                {
                    GameObject go = new GameObject("Main Camera");
                    go.tag = "MainCamera";
                    go.keepOnLoad = true;
                    go.transform.position = new Vector3(0, 0, -10);
                    mainCamera = go.AddComponent<Camera>();
                }
                return mainCamera;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x, position.y, transform.position.z + position.z);
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string identifier = "com.example.game";
        public static string persistentDataPath = Path.Combine(Environment.CurrentDirectory, "data");
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static bool isPlaying { get { return true; } }

        /// <summary>
        /// This only logs the URL; Unity opens it with the system.
        /// </summary>
        public static void OpenURL(string url) { Host.Log("Open URL: " + url); }

        public static void Quit() { Host.Quit(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    // There is no screen: a movie is announced and returns at once.
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Host.Log("Movie: " + path);
            return true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly int handle;

        internal Scene(string name, int handle)
        {
            this.name = name;
            this.handle = handle;
        }

        public string name { get; }

        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object other) { return other is Scene s && s == this; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        // The load happens at the end of the frame.
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName, null); }

        // Progress advances over the next frames; the scene is in once isDone.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Host.RequestLoad(sceneName, operation);
            return operation;
        }

        public static Scene GetActiveScene() { return Host.activeScene; }

        public static Scene GetSceneByName(string name) { return Host.activeScene.name == name ? Host.activeScene : default(Scene); }
    }
}
