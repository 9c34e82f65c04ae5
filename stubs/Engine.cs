// Stand-in for the Unity engine: not Unity. It keeps the scene's objects, calls the scripts'
// messages (Awake, OnEnable, Start, Update, FixedUpdate, OnDestroy) by name as Unity does, and runs
// frames, coroutines, Invokes and scene loads when the host calls Engine.Tick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Stand-in only: the host's handle on the engine's loop.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<CoroutineRun> coroutines = new List<CoroutineRun>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        internal static double now;
        internal static (string name, AsyncOperation op)? pendingLoad;

        /// <summary>Every object of the scene, active or not, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Builds objects as a scene does: Awake and OnEnable wait until every field is set.</summary>
        public static void Build(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            var awake = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (var c in awake)
            {
                if (!c.gameObject.destroyed && c.gameObject.activeInHierarchy) Wake(c);
            }
        }

        /// <summary>One frame of the given length: scene load, Start, FixedUpdate, Update, coroutines, Invokes.</summary>
        public static void Tick(float seconds)
        {
            now += seconds;
            Time.deltaTime = seconds;
            if (pendingLoad != null) SceneManagement.SceneManager.Load();
            foreach (var b in Live()) if (!b.started) { b.started = true; Send(b, "Start"); }
            // Exactly one FixedUpdate per tick, with Time.deltaTime at the tick's length; Unity
            // runs FixedUpdate zero or more times per frame on its fixed timestep and gives it
            // fixedDeltaTime.
            foreach (var b in Live()) if (b.started) Send(b, "FixedUpdate");
            foreach (var b in Live()) if (b.started) Send(b, "Update");
            foreach (var run in coroutines.ToArray())
            {
                if (!coroutines.Contains(run)) continue;
                if (run.owner.destroyed || !run.owner.gameObject.activeInHierarchy) { coroutines.Remove(run); continue; }
                if (run.Ready()) run.Step();
            }
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at > now || !invokes.Remove(inv)) continue;
                if (!inv.owner.destroyed) Send(inv.owner, inv.method);
            }
            Input.EndFrame();
        }

        /// <summary>Ends every object, kept ones too, and starts the clock again (a fresh engine).</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) Object.Destroy(go);
            coroutines.Clear();
            invokes.Clear();
            pendingAwake.Clear();
            pendingLoad = null;
            now = 0;
            Input.EndFrame();
            Input.SetMouse(Vector3.zero, false);
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && b.awoken && b.enabled && !b.destroyed) yield return b;
                }
            }
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.asset) return;
            if (building) pendingAwake.Add(c);
            else if (c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Activated(GameObject go)
        {
            if (building) pendingAwake.AddRange(go.components.Where(c => !pendingAwake.Contains(c)));
            else foreach (var c in go.components.ToArray()) Wake(c);
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Activated(child.gameObject);
            }
        }

        static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Forget(MonoBehaviour owner)
        {
            coroutines.RemoveAll(r => r.owner == (object)owner);
            CancelInvokes(owner);
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            invokes.RemoveAll(i => i.owner == (object)owner);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            }
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name, private or not, with no argument or with the one given.</summary>
        internal static bool Send(Component target, string name, object value = null)
        {
            var m = Method(target.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            object result = m.Invoke(target, ps.Length == 0 ? null : new[] { value == null ? null : Convert.ChangeType(value, ps[0].ParameterType) });
            if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            return true;
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            var run = new CoroutineRun { owner = owner, routine = routine };
            run.Step();
            return run;
        }

        internal static void Later(MonoBehaviour owner, string method, float seconds)
        {
            invokes.Add((owner, method, now + seconds));
        }

        class CoroutineRun : Coroutine
        {
            internal MonoBehaviour owner;
            internal IEnumerator routine;
            double resumeAt;

            internal bool Ready()
            {
                var wait = routine.Current;
                if (wait is AsyncOperation op) return op.isDone;
                if (wait is WaitForSeconds) return now >= resumeAt;
                // Any other yield, a Coroutine or nested IEnumerator included, resumes on the next
                // tick; Unity waits for the inner routine to finish.
                return true;
            }

            internal void Step()
            {
                if (!routine.MoveNext()) { coroutines.Remove(this); return; }
                if (routine.Current is WaitForSeconds w) resumeAt = now + w.seconds;
                if (!coroutines.Contains(this)) coroutines.Add(this);
            }
        }
    }
}
