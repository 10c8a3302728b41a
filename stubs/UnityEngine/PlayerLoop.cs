// The stand-in engine's frame loop: a fixed simulated step (no real sleeping), Awake when a component
// is made, Start once before its first Update, Update, coroutines, LateUpdate, end-of-frame
// coroutines, then Destroy and scene changes. An exception in a script's callback is logged and the
// frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float step = 0.02f;
        internal static List<GameObject> s_all = new List<GameObject>();
        internal static List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static List<Object> s_destroy = new List<Object>();
        internal static List<AsyncOperation> s_loads = new List<AsyncOperation>();
        /// <summary>Per-frame work of the plug-in stand-ins (tweens): each returns false once finished.</summary>
        public static List<Func<bool>> updaters = new List<Func<bool>>();
        public static string sceneName;
        static int s_frame;

        internal static IEnumerable<GameObject> live() { return s_all.Where(g => !g.m_destroyed).ToList(); }

        internal static void guard(Action a, Object context)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + context + ")\n" + e.StackTrace);
            }
        }

        static Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        static void call(Component c, string method)
        {
            if (!s_methods.TryGetValue((c.GetType(), method), out MethodInfo m))
            {
                for (Type t = c.GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_methods[(c.GetType(), method)] = m;
            }
            if (m == null) return;
            guard(() =>
            {
                object r = m.Invoke(c, null);
                if (r is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
            }, c);
        }

        internal static void created(Component c)
        {
            if (c.m_awoken) return;
            c.m_awoken = true;
            if (c is MonoBehaviour) call(c, "Awake");
        }

        /// <summary>One frame of simulated time.</summary>
        public static void Step()
        {
            Time.deltaTime = step * Time.timeScale;
            s_frame++;
            var active = live().Where(g => g.activeInHierarchy).SelectMany(g => g.m_components.ToList()).ToList();
            foreach (Component c in active)
            {
                if (c is MonoBehaviour mb && mb.enabled && !mb.m_started && !mb.m_destroyed)
                {
                    mb.m_started = true;
                    call(mb, "Start");
                }
            }
            foreach (Component c in active)
            {
                if (c.m_destroyed || !c.gameObject.activeInHierarchy) continue;
                if (c is MonoBehaviour mb && mb.enabled && mb.m_started) call(mb, "Update");
                else if (!(c is MonoBehaviour)) guard(() => c.tick(Time.deltaTime), c);
            }
            foreach (Func<bool> u in updaters.ToList())
            {
                bool go = false;
                guard(() => go = u(), null);
                if (!go) updaters.Remove(u);
            }
            runCoroutines(false);
            foreach (Component c in active)
            {
                if (c is MonoBehaviour mb && mb.enabled && mb.m_started && !mb.m_destroyed && c.gameObject.activeInHierarchy) call(mb, "LateUpdate");
            }
            runCoroutines(true);
            flushDestroy();
            Input.s_down.Clear();
            if (s_loads.Count > 0)
            {
                AsyncOperation op = s_loads[0];
                op.frames++;
                op.progress = Mathf.Min(0.9f, op.frames * 0.3f);
                if (op.frames >= 3 && op.allowSceneActivation)
                {
                    s_loads.RemoveAt(0);
                    loadScene(op.scene);
                    op.progress = 1;
                    op.isDone = true;
                }
            }
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / step);
            for (int i = 0; i < frames && !Application.s_quit; i++) Step();
        }

        static void runCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToList())
            {
                if (co.done || !co.owner || !co.owner.gameObject || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                object w = co.waitingOn;
                if (endOfFrame != w is WaitForEndOfFrame || (!endOfFrame && co.frame == s_frame)) continue;
                if (w is WaitForSeconds) { co.waitLeft -= Time.deltaTime; if (co.waitLeft > 0) continue; }
                else if (w is AsyncOperation op && !op.isDone) continue;
                else if (w is Coroutine inner && !inner.done) continue;
                resume(co);
            }
            s_coroutines.RemoveAll(c => c.done);
        }

        internal static void resume(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator e = co.stack.Peek();
                bool more = false;
                guard(() => more = e.MoveNext(), co.owner);
                if (!more) { co.stack.Pop(); continue; }
                object w = e.Current;
                if (w is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingOn = w;
                co.frame = s_frame;
                if (w is WaitForSeconds ws) co.waitLeft = ws.seconds;
                return;
            }
            co.done = true;
        }

        internal static void destroyLater(Object o) { if (!ReferenceEquals(o, null)) s_destroy.Add(o); }

        static void flushDestroy()
        {
            foreach (Object o in s_destroy.ToList())
            {
                if (o is GameObject go) destroyNow(go);
                else if (o is Component c) { c.m_destroyed = true; c.gameObject.m_components.Remove(c); }
            }
            s_destroy.Clear();
        }

        static void destroyNow(GameObject go)
        {
            foreach (GameObject g in go.subtree().ToList())
            {
                g.m_destroyed = true;
                foreach (Component c in g.m_components) c.m_destroyed = true;
                s_all.Remove(g);
            }
            go.transform.m_parent?.m_children.Remove(go.transform);
        }

        /// <summary>Ends the scene (the roots kept by DontDestroyOnLoad stay) and builds the named scene's view.</summary>
        internal static void loadScene(string name)
        {
            foreach (GameObject g in live().Where(g => g.transform.parent == null && !g.m_keep)) destroyNow(g);
            sceneName = name;
            Console.WriteLine("scene: " + name);
            List<GameObject> roots = View.Load(View.Dir("Scenes"), name, false);
            foreach (GameObject root in roots) adopt(root);
        }

        /// <summary>Puts a tree that a view built into the running scene and wakes its scripts.</summary>
        internal static void adopt(GameObject root)
        {
            var nodes = root.subtree().ToList();
            foreach (GameObject g in nodes) { g.m_prefab = false; s_all.Add(g); }
            foreach (GameObject g in nodes) foreach (Component c in g.m_components.ToList()) created(c);
        }

        /// <summary>A clean engine with the first scene loaded: the player's start.</summary>
        public static void Start(string firstScene)
        {
            foreach (GameObject g in live().ToList()) destroyNow(g);
            s_all.Clear(); s_coroutines.Clear(); s_destroy.Clear(); s_loads.Clear(); updaters.Clear();
            Resources.s_cache.Clear();
            PlayerPrefs.reload();
            Time.timeScale = 1;
            Application.s_quit = false;
            loadScene(firstScene);
        }
    }
}
