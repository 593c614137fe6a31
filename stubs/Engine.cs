// Stand-in for the Unity engine: the frame loop, messages by name, coroutines, Instantiate and
// scenes. Engine is the small part the host drives: it registers scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal bool done; }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public static class Engine
    {
        internal sealed class Routine
        {
            public Component owner;
            public IEnumerator body;
            public Coroutine handle = new Coroutine();
            public object wait;
            public float until;
            public int frame;
        }

        internal static List<GameObject> world = new List<GameObject>();

        /// <summary>
        /// Every object of the loaded scenes, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> All => world.ToArray();
        internal static List<Routine> routines = new List<Routine>();
        internal static bool loading;
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Object> doomed = new List<Object>();
        static int pendingScene = -1;
        internal static Scene activeScene;
        internal static int frame;

        /// <summary>
        /// Set by Application.Quit.
        /// </summary>
        public static bool quitRequested;

        /// <summary>
        /// Exceptions thrown by the game's code; the frame goes on, as in the engine.
        /// </summary>
        public static List<Exception> errors = new List<Exception>();

        public static void RegisterScene(int buildIndex, string name, Action build) { scenes[buildIndex] = (name, build); }

        /// <summary>
        /// Forgets every object, scene and setting, for a fresh start.
        /// </summary>
        public static void Reset()
        {
            world.ForEach(go => go.components.ForEach(c => c.destroyed = go.destroyed = true));
            world.Clear();
            routines.Clear();
            doomed.Clear();
            scenes.Clear();
            errors.Clear();
            Physics2D.touching.Clear();
            pendingScene = -1;
            quitRequested = false;
            Time.timeScale = 1;
            Time.time = Time.unscaledTime = 0;
            frame = 0;
        }

        /// <summary>
        /// Marks a tree built by the host as a prefab: it stays out of the scene and never wakes.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.asset = true;
                world.Remove(t.gameObject);
            }
            return go;
        }

        public static void LoadNow(int buildIndex)
        {
            SceneManager.LoadScene(buildIndex);
            Load();
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !quitRequested; t += Time.fixedDeltaTime)
            {
                // Each Step counts as one frame and one fixed step, so FixedUpdate runs exactly
                // once before every Update. In Unity, frames follow rendering, and FixedUpdate can
                // run zero, one or several times per frame.
                Step();
            }
        }

        public static void Step()
        {
            frame++;
            float dt = Time.fixedDeltaTime;
            Time.unscaledTime += dt;
            if (Time.timeScale > 0)
            {
                Time.time += dt * Time.timeScale;
                Time.deltaTime = Time.fixedDeltaTime;
                Starts();
                Each("FixedUpdate");
                Physics2D.Step(dt * Time.timeScale);
                Resume(r => r.wait is WaitForFixedUpdate);
            }
            Time.deltaTime = dt * Time.timeScale;
            Starts();
            Each("Update");
            Resume(r => r.wait switch
            {
                null => r.frame < frame,
                WaitForSeconds => Time.time >= r.until,
                WaitForSecondsRealtime => Time.unscaledTime >= r.until,
                Coroutine c => c.done,
                _ => false,
            });
            Each("LateUpdate");
            Input.EndFrame();
            foreach (Object o in doomed.ToArray()) Remove(o);
            doomed.Clear();
            Load();
        }

        static void Starts()
        {
            foreach (MonoBehaviour mb in Behaviours().Where(b => !b.started).ToArray())
            {
                if (Live(mb) && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Behaviours().ToArray())
            {
                if (Live(mb) && mb.started) Call(mb, message, null);
            }
        }

        static bool Live(MonoBehaviour mb) => mb && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy;

        static IEnumerable<MonoBehaviour> Behaviours() => world.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>());

        static void Load()
        {
            if (pendingScene < 0) return;
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in world.ToArray().Where(g => g.transform.parent is null && !g.persistent))
            {
                Remove(go);
            }
            activeScene = new Scene(scenes[index].name, index);
            loading = true;
            int first = world.Count;
            try
            {
                scenes[index].build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in world.Skip(first).ToArray())
            {
                if (go.activeInHierarchy) WakeObject(go);
            }
        }

        internal static void RequestScene(int buildIndex)
        {
            // A build index that was never registered throws here. Unity instead logs an error for
            // a scene that is not in the build and carries on.
            if (!scenes.ContainsKey(buildIndex)) throw new ArgumentException($"Scene {buildIndex} is not in the build");
            pendingScene = buildIndex;
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake", null);
            if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        static void WakeObject(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!mb.awoken) Wake(mb);
                else if (mb.enabled && go.activeInHierarchy) Call(mb, "OnEnable", null);
            }
        }

        internal static void Enable(GameObject go)
        {
            if (loading || go.asset || !go.activeInHierarchy) return;
            WakeObject(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Enable(child.gameObject);
            }
        }

        internal static void Disable(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Disable(child.gameObject);
            }
            routines.RemoveAll(r => r.owner.gameObject == go);
            foreach (Collider2D c in go.components.OfType<Collider2D>().ToArray()) Physics2D.Forget(c);
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj) doomed.Add(obj);
        }

        static void Remove(Object obj)
        {
            // Destroying a single component here only detaches it and drops its coroutines. Unity
            // also calls OnDisable and then OnDestroy on a destroyed MonoBehaviour, and this stub
            // calls neither.
            if (obj is Component c && obj is not Transform)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                routines.RemoveAll(r => r.owner == c);
                return;
            }
            // Passing a Transform to Destroy removes its whole game object here. Unity refuses to
            // destroy a Transform component and logs an error instead.
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            if (go.destroyed) return;
            // Only OnDisable runs before the tree is dropped. This stub never sends OnDestroy,
            // which Unity sends to every MonoBehaviour of a destroyed object.
            if (go.activeInHierarchy) Disable(go);
            go.transform.parent?.children.Remove(go.transform);
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(x => x.destroyed = true);
                world.Remove(t.gameObject);
            }
        }

        /// <summary>
        /// Calls a message method by name: the most derived class that declares one wins, private or
        /// not. Returns whether there was one.
        /// </summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo method = Find(mb.GetType(), name);
            if (method is null) return false;
            try
            {
                object result = method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartRoutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        public static void Report(Exception e)
        {
            errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (found is not null) break;
            }
            return methods[(type, name)] = found;
        }

        internal static Coroutine StartRoutine(Component owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                r.handle.done = true;
                return r.handle;
            }
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        static void Resume(Func<Routine, bool> ready)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && ready(r)) Advance(r);
            }
        }

        static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more || !routines.Contains(r))
            {
                routines.Remove(r);
                r.handle.done = true;
                return;
            }
            r.wait = r.body.Current;
            r.frame = frame;
            if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
            if (r.wait is WaitForSecondsRealtime rt) r.until = Time.unscaledTime + rt.seconds;
        }

        /// <summary>
        /// Instantiate: copies the tree with its components' serialized fields; references into the
        /// tree point at the copies.
        /// </summary>
        internal static GameObject Copy(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = Clone(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            }
            if (parent is not null) root.transform.SetParent(parent, false);
            if (!loading && root.activeInHierarchy) Enable(root);
            return root;
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, layer = source.layer };
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => c is not Transform))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(go);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                Clone(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = engine || f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (serialized && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array a:
                    Array array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Remap(item, map));
                    return newList;
                default:
                    // Any value that is not an engine object, an array or a generic list is copied
                    // by reference here. A [Serializable] class instance or a dictionary therefore
                    // ends up shared by the source and the copy. Unity copies serializable classes
                    // by value and does not serialize dictionaries at all.
                    return value;
            }
        }
    }
}
