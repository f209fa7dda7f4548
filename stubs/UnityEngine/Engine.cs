// Stand-in for the Unity engine (UnityEngine): the player loop behind Host.Frame: lifecycle messages,
// Invoke timers, coroutines and end-of-frame destruction. Not the engine; plain .NET code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object target, float time)> pendingDestroys = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static bool cloning;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        internal class Timer
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public readonly float rate;
            public readonly int frame = Time.frameCount;
            public float due;
            public Timer(MonoBehaviour owner, string method, float delay, float rate)
            {
                this.owner = owner; this.method = method; this.rate = rate; due = Time.time + delay;
            }
        }

        static MethodInfo Find(Type type, string name, bool withArg)
        {
            if (methods.TryGetValue((type, name, withArg), out var found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var named = t.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
                found = named.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? named.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            return methods[(type, name, withArg)] = found;
        }

        // Calls a method by name on the most derived type that has it, public or not; an argument also
        // reaches a method with no parameters.
        internal static void Call(Component c, string name, object arg = null, bool withArg = false)
        {
            var m = Find(c.GetType(), name, withArg && arg != null);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.Live) Call(mb, "OnEnable");
        }

        internal static void LiveChanged(GameObject go, bool was)
        {
            if (cloning || was == go.Live) return;
            if (go.Live) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!c.awoken) Wake(c);
                else if (c is MonoBehaviour mb && mb.enabled) Call(mb, "OnEnable");
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyComponent(c, go.Live);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c)
            {
                DestroyComponent(c, c.gameObject.Live);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c, bool live)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (live && mb.enabled) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
            }
            c.destroyed = true;
            timers.RemoveAll(t => t.owner == c);
            coroutines.RemoveAll(co => co.owner == c);
        }

        static IEnumerable<MonoBehaviour> Running()
            => objects.ToArray().Where(g => g.Live).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());

        /// <summary>
        /// Sends only Start, Update and LateUpdate, with timers, coroutines and scene loads in
        /// between; Unity also sends FixedUpdate, physics callbacks such as OnCollisionEnter and
        /// other per-frame messages, which never arrive from this loop.
        /// </summary>
        internal static void Frame(float seconds)
        {
            Input.NextFrame();
            Time.Advance(seconds);
            foreach (var mb in Running().Where(m => !m.started).ToArray())
            {
                if (!mb.enabled || !mb.gameObject.Live || mb.destroyed) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (var mb in Running().ToArray())
                if (mb.started && mb.enabled && mb.gameObject.Live && !mb.destroyed) Call(mb, "Update");
            RunTimers();
            foreach (var co in coroutines.ToArray()) co.Step();
            foreach (var op in loads.ToArray()) op.Advance(seconds);
            foreach (var mb in Running().ToArray())
                if (mb.started && mb.enabled && mb.gameObject.Live && !mb.destroyed) Call(mb, "LateUpdate");
            EndOfFrame();
        }

        static void RunTimers()
        {
            foreach (var t in timers.Where(t => t.due <= Time.time && t.frame < Time.frameCount).OrderBy(t => t.due).ToArray())
            {
                if (!timers.Contains(t)) continue;
                if (t.rate > 0) t.due += t.rate; else timers.Remove(t);
                if (t.owner) Call(t.owner, t.method);
            }
        }

        static void EndOfFrame()
        {
            foreach (var d in pendingDestroys.Where(d => d.time <= Time.time).ToArray())
            {
                pendingDestroys.Remove(d);
                DestroyNow(d.target);
            }
            if (pendingScene == null) return;
            string scene = pendingScene;
            pendingScene = null;
            Application.loadedLevelName = scene;
            // An unregistered name still becomes loadedLevelName while every object stays in
            // place, whereas Unity refuses to load a scene that is not in the build and reports an
            // error.
            if (!scenes.TryGetValue(scene, out var build)) return;
            foreach (var go in objects.Where(g => !g.keep && g.transform.parent is null).ToArray()) DestroyNow(go);
            loads.Clear();
            build();
        }

        internal static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parent is null).ToArray()) DestroyNow(go);
            objects.Clear();
            timers.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            loads.Clear();
            scenes.Clear();
            Resources.prefabs.Clear();
            PlayerPrefs.values.Clear();
            pendingScene = null;
            Application.loadedLevelName = "";
            Time.Reset();
            Input.NextFrame();
            Input.NextFrame();
            // A fixed seed gives the same Random sequence after every reset, where Unity seeds its
            // generator differently on each run.
            Random.rng = new System.Random(0);
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
        internal bool done => stack.Count == 0;

        internal void Step()
        {
            if (!owner || !owner.gameObject.activeInHierarchy) { Engine.coroutines.Remove(this); return; }
            if (waiting is float until && Time.time < until) return;
            if (waiting is AsyncOperation op && !op.isDone) return;
            if (waiting is Coroutine inner && !inner.done) return;
            waiting = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: waiting = Time.time + w.seconds; return;
                    case null: return;
                    default: waiting = top.Current; return;
                }
            }
            Engine.coroutines.Remove(this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        // The load takes one second of real time, then the scene is switched at the end of that frame.
        internal void Advance(float seconds)
        {
            progress = Mathf.Min(1, progress + seconds);
            if (progress < 1) return;
            isDone = true;
            Engine.loads.Remove(this);
            Engine.pendingScene = scene;
        }
    }
}
