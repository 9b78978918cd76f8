// Stand-in for Unity's player loop, Time, Input, Screen, Application and Debug: runs the frames
// headless, in the order of shared/engine.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        static List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Component> suspended;
        internal static bool quitRequested, quitCancelled;

        /// <summary>
        /// Replaces the scene with what build makes; Awake and OnEnable follow once it is complete.
        /// </summary>
        public static void Load(Action build)
        {
            roots.Clear(); toDestroy.Clear(); unstarted.Clear(); coroutines.Clear();
            quitRequested = quitCancelled = false;
            Time.timeScale = 1;
            Screen.width = 1280; Screen.height = 720;
            Input.Clear();
            DG.Tweening.Tweener.all.Clear();
            Suspended(build);
        }

        static void Suspended(Action build)
        {
            var outer = suspended;
            suspended = new List<Component>();
            try
            {
                build();
            }
            finally
            {
                var added = suspended;
                suspended = outer;
                foreach (var c in added) Added(c);
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = null;
            Suspended(() =>
            {
                clone = CloneTree(original, parent, map);
                clone.name = original.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            });
            return clone;
        }

        static GameObject CloneTree(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(o.name) { tag = o.tag, active = o.active };
            c.transform.SetParent(parent);
            map[o] = c;
            map[o.transform] = c.transform;
            foreach (var comp in o.components.Where(x => !(x is Transform)))
            {
                var nc = (Component)Activator.CreateInstance(comp.GetType(), true);
                nc.gameObject = c;
                c.components.Add(nc);
                suspended.Add(nc);
                map[comp] = nc;
            }
            foreach (var child in o.transform.children.ToList()) CloneTree(child.gameObject, c.transform, map);
            return c;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = f.GetValue(from);
                    // Only value types, strings, Object references and UnityEvents are copied.
                    // Lists, arrays and other serializable classes keep what the clone's
                    // constructor set, unlike Instantiate, which copies them too.
                    if (f.FieldType.IsValueType || f.FieldType == typeof(string)) f.SetValue(to, v);
                    else if (typeof(Object).IsAssignableFrom(f.FieldType))
                        f.SetValue(to, v != null && map.TryGetValue((Object)v, out Object m) ? m : v);
                    else if (v is UnityEvent e)
                    {
                        var ne = new UnityEvent();
                        foreach (var l in e.listeners)
                            ne.AddListener(l.Target is Component tc && map.TryGetValue(tc, out Object nt)
                                ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), nt, l.Method) : l);
                        f.SetValue(to, ne);
                    }
                }
            }
        }

        internal static void Added(Component c)
        {
            if (suspended != null)
            {
                suspended.Add(c);
                return;
            }
            if (!(c is MonoBehaviour mb)) return;
            if (!unstarted.Contains(mb) && !mb.started) unstarted.Add(mb);
            if (c.gameObject.activeInHierarchy) Enable(mb);
        }

        static void Enable(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled) Send(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            if (suspended != null || was == go.activeInHierarchy) return;
            if (!was)
            {
                foreach (var g in Tree(go).Where(x => x.activeInHierarchy).ToList())
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Enable(mb);
            }
            else
            {
                // Deactivation only drops that object's coroutines and sends no OnDisable, while
                // Unity calls OnDisable on each enabled behaviour that goes inactive.
                coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        internal static IEnumerable<GameObject> All()
        {
            return roots.ToList().SelectMany(Tree);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Send(object target, string message)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return;
                // Any yielded value other than WaitForEndOfFrame resumes on the next frame after
                // Update, so a wait object or nested coroutine does not hold the routine as it
                // would in Unity.
                c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
                coroutines.Add(c);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static void Resume(bool endOfFrame)
        {
            var waiting = coroutines.Where(c => c.endOfFrame == endOfFrame).ToList();
            coroutines.RemoveAll(waiting.Contains);
            foreach (var c in waiting)
                if (c.owner && c.owner.gameObject.activeInHierarchy) Step(c);
        }

        static void StartPending()
        {
            foreach (var mb in unstarted.ToList())
            {
                if (!mb || !mb.enabled || !mb.gameObject.activeInHierarchy || mb.started) continue;
                unstarted.Remove(mb);
                mb.started = true;
                Send(mb, "Start");
            }
        }

        /// <summary>
        /// Runs one frame; command is the host's part. Returns false once a quit goes through.
        /// </summary>
        public static bool Frame(Action command = null)
        {
            StartPending();
            try
            {
                command?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            EventSystems.EventSystem.current?.Hover();
            foreach (var g in All().ToList())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (mb.started && mb.enabled && mb && g.activeInHierarchy) Send(mb, "Update");
            DG.Tweening.Tweener.StepAll();
            Resume(false);
            StartPending();
            foreach (var g in All().Where(x => x.activeInHierarchy).ToList())
                foreach (var layout in g.components.OfType<UI.HorizontalOrVerticalLayoutGroup>())
                    if (layout.enabled) layout.Place();
            Resume(true);
            foreach (var o in toDestroy.ToList())
            {
                GameObject go = o as GameObject ?? ((Component)o).gameObject;
                if (o is GameObject && go)
                {
                    go.transform.Siblings().Remove(go.transform.Me);
                    foreach (var g in Tree(go).ToList())
                    {
                        // Destroyed objects are only marked and unlinked here, with no OnDisable
                        // or OnDestroy message, both of which Unity sends.
                        g.destroyed = true;
                        g.components.ForEach(x => x.destroyed = true);
                    }
                }
                else if (o is Component comp)
                {
                    comp.destroyed = true;
                    go.components.Remove(comp);
                }
            }
            toDestroy.Clear();
            coroutines.RemoveAll(c => !c.owner);
            unstarted.RemoveAll(c => !c);
            Input.EndFrame();
            if (!quitRequested) return true;
            quitRequested = quitCancelled = false;
            foreach (var g in All().Where(x => x.activeInHierarchy).ToList())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Send(mb, "OnApplicationQuit");
            return quitCancelled;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Each frame lasts a fixed sixtieth of a second times timeScale, unlike Unity, which
        /// measures real frame time; at timeScale 0.5 this gives about 0.0083.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are plain settable fields, reset to 1280 by 720 in Engine.Load, while
        /// Unity's are read-only properties.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        public static string dataPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

        public static void Quit()
        {
            Engine.quitRequested = true;
        }

        public static void CancelQuit()
        {
            Engine.quitCancelled = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages go to standard error rather than to Unity's console and log file.
            Console.Error.WriteLine(message);
        }

        internal static void LogException(Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }

    /// <summary>
    /// Only these nine keys exist, numbered from zero in this order, so their numeric values differ
    /// from Unity's KeyCode, where Delete is 127.
    /// </summary>
    public enum KeyCode { None, Delete, LeftControl, LeftShift, N, O, S, Y, Z }

    public static class Input
    {
        /// <summary>
        /// A settable field, unlike Unity's read-only property; the host's mouse command writes it.
        /// </summary>
        public static Vector3 mousePosition;
        static readonly HashSet<object> held = new HashSet<object>(), down = new HashSet<object>(), up = new HashSet<object>();

        internal static void Clear()
        {
            held.Clear(); down.Clear(); up.Clear();
            mousePosition = new Vector3();
        }

        internal static void Press(object button)
        {
            held.Add(button);
            down.Add(button);
        }

        internal static void Release(object button)
        {
            held.Remove(button);
            up.Add(button);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(button);
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static bool GetMouseButtonUp(int button) => up.Contains(button);
    }
}
