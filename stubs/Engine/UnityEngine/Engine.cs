// Stand-in for the Unity engine's player loop (not the engine): Awake, Start, Update, coroutines,
// Invoke, the plain 2D trigger rule, delayed Destroy and scene loading, run for game time at a
// fixed step. The host registers a builder for each scene and calls Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<KeyValuePair<Object, float>> destroyLater = new List<KeyValuePair<Object, float>>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static bool loading, inFrame;
        static string pendingScene;

        public static float step = 1f / 30f;

        public static void RegisterScene(string sceneName, Action build) { scenes[sceneName] = build; }

        /// <summary>Destroys every object, coroutine and timer, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) g.DestroyTree();
            routines.Clear(); invokes.Clear(); destroyLater.Clear(); touching.Clear();
            pendingScene = null;
        }

        /// <summary>The objects without a parent, in the order they were made, for the host.</summary>
        public static GameObject[] Roots() { return objects.Where(g => g.transform.parent == null).ToArray(); }

        /// <summary>The object at a path from a root, active or not, for the host.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && g.name == parts[0]).ToArray())
            {
                Transform t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null) return t.gameObject;
            }
            return null;
        }

        public static void LoadScene(string sceneName)
        {
            if (inFrame) { pendingScene = sceneName; return; }
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) g.DestroyTree();
            Action build;
            if (!scenes.TryGetValue(sceneName, out build)) { Debug.Log("No builder for scene " + sceneName); return; }
            loading = true;
            try { build(); } finally { loading = false; }
            foreach (GameObject g in objects.ToArray()) Awaken(g);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Step();
        }

        public static void Step()
        {
            inFrame = true;
            // Every frame lasts exactly step seconds of game time, scaled by timeScale, unlike
            // Unity, where deltaTime follows the real time each frame took.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = Behaviours();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
                if (Alive(b)) { b.started = true; Call(b, "Start", null); }
            foreach (MonoBehaviour b in live)
                if (Alive(b) && b.started) Call(b, "Update", null);
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.waitFor == null || (c.waitFor is WaitForSeconds && Time.time >= c.until - 1e-4f) || (c.waitFor is Coroutine w && w.done) || c.waitFor is WWW)
                    Advance(c);
            }
            routines.RemoveAll(c => c.done);
            foreach (Invocation i in invokes.Where(i => Time.time >= i.due - 1e-4f).ToArray())
            {
                if (i.repeat > 0f) i.due += i.repeat; else invokes.Remove(i);
                if (!i.owner.destroyed) Call(i.owner, i.method, null);
            }
            Triggers();
            foreach (var d in destroyLater.Where(d => Time.time >= d.Value - 1e-4f).ToArray())
            {
                destroyLater.Remove(d);
                Object.Destroy(d.Key);
            }
            inFrame = false;
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Alive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        /// <summary>
        /// OnTriggerEnter2D goes to both sides of each newly overlapping pair of enabled boxes,
        /// with no Rigidbody2D or trigger flag needed, unlike Unity, which needs both; no stay or
        /// exit message is ever sent.
        /// </summary>
        static void Triggers()
        {
            var boxes = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var pair in now.Where(p => !touching.Contains(p)))
            {
                if (!pair.Item1.destroyed && !pair.Item2.destroyed) pair.Item1.gameObject.SendMessage("OnTriggerEnter2D", pair.Item2);
                if (!pair.Item1.destroyed && !pair.Item2.destroyed) pair.Item2.gameObject.SendMessage("OnTriggerEnter2D", pair.Item1);
            }
            touching = now;
        }

        /// <summary>Awake for each component not yet awoken, when its object is active in the hierarchy.</summary>
        internal static void Awaken(GameObject g)
        {
            if (loading || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            foreach (Transform child in g.transform.children.ToArray()) Awaken(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            Advance(c);
            if (!c.done) routines.Add(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Debug.LogError(e.InnerException ?? e); return; }
            c.waitFor = c.routine.Current;
            if (c.waitFor is WaitForSeconds s) c.until = Time.time + s.seconds;
        }

        /// <summary>Calls a method by name as Unity's messages do: any visibility, with or without the argument.</summary>
        internal static object Call(object target, string method, object arg)
        {
            MethodInfo m = Method(target.GetType(), method, arg != null);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
                return result;
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            catch (ArgumentException e) { Debug.LogError(method + ": " + e.Message); }
            return null;
        }

        static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo Method(Type type, string method, bool withArg)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, method, withArg), out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == method && x.GetParameters().Length <= 1)
                    .OrderByDescending(x => x.GetParameters().Length == (withArg ? 1 : 0)).FirstOrDefault();
            return methods[(type, method, withArg)] = m;
        }
    }
}
