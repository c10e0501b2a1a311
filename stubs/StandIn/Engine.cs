// The stand-in engine's core (stands in for Unity's player loop): keeps the live objects in creation
// order, wakes components (Awake, OnEnable, Start), runs one frame per host call (FixedUpdate, Update,
// coroutines, Invoke, physics triggers, mouse events), destroys objects at the end of the frame and
// loads the scenes that the host registered. The host (example/, tests) drives it through the public
// members here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Component> pendingWake = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static int deferDepth;
        static float fixedAccumulator;
        internal static int currentSceneId;
        internal static string activeSceneName = "";
        internal static bool inFrame;

        internal static event Action LateTick;

        /// <summary>True while the host says the pointer is over UI (EventSystem.IsPointerOverGameObject).</summary>
        public static bool PointerOverUI;

        /// <summary>Runs <paramref name="build"/> with Awake/OnEnable held back, then wakes what it made in creation order, as a scene load does.</summary>
        public static void Build(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            if (deferDepth == 0) WakePending();
        }

        /// <summary>A new prefab asset root: it and its children never run (like a prefab in the project).</summary>
        public static GameObject NewPrefab(string name)
        {
            deferDepth++;
            GameObject go = new GameObject(name);
            go.isAsset = true;
            objects.Remove(go);
            deferDepth--;
            return go;
        }

        public static void RegisterScene(string name, Action builder) => sceneBuilders[name] = builder;

        /// <summary>Makes a prefab asset loadable as Resources.Load("path"); its name becomes the path's last part.</summary>
        public static void RegisterPrefab(string path, GameObject prefab) => Resources.Register(path, prefab);

        /// <summary>Adds a component of a type known only at run time (what the Unity editor does when a prefab is made).</summary>
        public static Component AddComponent(GameObject go, Type type) => go.AddComponent(type);

        /// <summary>Presses a key: Input.GetKeyDown is true for it during the next frame.</summary>
        public static void PressKey(KeyCode key) => Input.QueueKey(key);

        /// <summary>Presses (down) or releases (up) a mouse button for the next frame (0 left, 1 right, 2 middle).</summary>
        public static void MouseButton(int button, bool down) => Input.QueueMouse(button, down);

        /// <summary>Where the mouse is, in screen pixels.</summary>
        public static void MoveMouse(Vector3 screenPosition) => Input.mousePosition = screenPosition;

        /// <summary>Holds an input axis (Horizontal, Vertical, Mouse ScrollWheel) at a value until changed.</summary>
        public static void SetAxis(string name, float value) => Input.SetAxis(name, value);

        /// <summary>Advances one frame of <paramref name="dt"/> seconds of real time.</summary>
        public static void Step(float dt = 1f / 30f)
        {
            inFrame = true;
            Input.BeginFrame();
            Time.BeginFrame(dt);
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.timeScale > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                Time.inFixedStep = false;
            }
            // Trigger messages are checked once per frame, after all of its fixed steps, even in a
            // frame where no fixed step ran. Unity instead runs its physics and trigger callbacks
            // with each fixed step.
            Physics2D.StepTriggers();
            MouseEvents.Step();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            LateTick?.Invoke();
            FlushDestroys();
            inFrame = false;
            Input.EndFrame();
            SceneManager.FinishPendingLoads();
        }

        /// <summary>Runs frames of <paramref name="dt"/> until <paramref name="seconds"/> of real time have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            int frames = Mathf.CeilToInt(seconds / dt);
            for (int i = 0; i < frames; i++) Step(dt);
        }

        /// <summary>Forgets every object, scene and pending work (tests start from nothing).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyTree(go, false);
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            invokes.Clear();
            pendingWake.Clear();
            sceneBuilders.Clear();
            Resources.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            PointerOverUI = false;
            activeSceneName = "";
            fixedAccumulator = 0f;
            LateTick = null;
            SceneManager.Reset();
            Physics2D.Reset();
            MouseEvents.Reset();
        }

        internal static void RegisterObject(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.transform.root.gameObject.isAsset) yield return go;
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed && c.gameObject.IsLive) return t;
            return null;
        }

        internal static void ComponentAdded(Component c)
        {
            Cloner.InitSerializedDefaults(c);
            if (c.gameObject.transform.root.gameObject.isAsset) return;
            components.Add(c);
            if (deferDepth > 0) pendingWake.Add(c);
            else if (c.gameObject.IsLive) Wake(c);
        }

        // Called when a whole cloned tree is ready: its components wake in order.
        internal static void TreeAdded(List<Component> added)
        {
            components.AddRange(added);
            if (deferDepth > 0) pendingWake.AddRange(added);
            else
                foreach (Component c in added)
                    if (!c.destroyed && c.gameObject.IsLive) Wake(c);
        }

        static void WakePending()
        {
            List<Component> list = new List<Component>(pendingWake);
            pendingWake.Clear();
            foreach (Component c in list)
                if (!c.destroyed && c.gameObject.IsLive) Wake(c);
        }

        static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (!c.destroyed && c.IsEnabled && c.gameObject.IsLive && !c.enabledNotified)
            {
                c.enabledNotified = true;
                Call(c, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (deferDepth > 0) return;
            List<Component> list = new List<Component>();
            CollectTree(go.transform, list);
            foreach (Component c in list)
                if (!c.destroyed && c.gameObject.IsLive && components.Contains(c)) Wake(c);
        }

        internal static void Deactivate(GameObject go)
        {
            List<Component> list = new List<Component>();
            CollectTree(go.transform, list);
            foreach (Component c in list)
            {
                if (c.enabledNotified && !c.gameObject.IsLive)
                {
                    c.enabledNotified = false;
                    Call(c, "OnDisable");
                }
                if (c is MonoBehaviour mb && !c.gameObject.IsLive) StopCoroutinesOf(mb);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || b.destroyed || !b.gameObject.IsLive) return;
            if (b.enabled && !b.enabledNotified)
            {
                b.enabledNotified = true;
                Call(b, "OnEnable");
            }
            else if (!b.enabled && b.enabledNotified)
            {
                b.enabledNotified = false;
                Call(b, "OnDisable");
            }
        }

        static void CollectTree(Transform t, List<Component> list)
        {
            list.AddRange(t.gameObject.components);
            foreach (Transform child in t.children.ToArray()) CollectTree(child, list);
        }

        static void RunStarts()
        {
            foreach (Component c in components.ToArray())
            {
                if (c.started || !c.awoken || c.destroyed || !c.IsEnabled || !c.gameObject.IsLive) continue;
                c.started = true;
                object result = Call(c, "Start");
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
        }

        static void Broadcast(string message)
        {
            foreach (Component c in components.ToArray())
            {
                if (!c.started || c.destroyed || !c.IsEnabled || !c.gameObject.IsLive) continue;
                Call(c, message);
            }
        }

        internal static object Call(Component c, string method, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), method, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                // The script's own exception is rethrown out of Call, and so out of Step, which
                // ends the frame at that point. Unity instead logs an exception thrown by a
                // message and goes on with the rest of the frame. Only OnDisable and OnDestroy
                // pass through SafeCall, which logs the exception as Unity does.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        internal static bool HasMethod(Type type, string method, int argCount) => FindMethod(type, method, argCount) != null;

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            (Type, string) key = (type, name + "/" + argCount);
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methodCache[key] = found;
            return found;
        }

        // Sends a message with arguments to every running component of a GameObject (OnTriggerEnter2D, OnMouseDown...).
        internal static void SendMessage(GameObject go, string method, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
            {
                // This skips disabled components for every message it sends. Unity sends trigger
                // messages to disabled scripts too.
                if (c.destroyed || !c.IsEnabled || !c.awoken || !go.IsLive) continue;
                Call(c, method, args);
            }
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Advance(co);
            if (!co.finished) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null) return;
            co.finished = true;
            coroutines.Remove(co);
        }

        static void StopCoroutinesOf(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)mb) StopCoroutine(co);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished) continue;
                if (co.owner.destroyed || !co.owner.gameObject.IsLive)
                {
                    StopCoroutine(co);
                    continue;
                }
                if (!Ready(co)) continue;
                Advance(co);
                if (co.finished) coroutines.Remove(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitingOn)
            {
                case null:
                    return true;
                case WaitForSeconds _:
                    return Time.time >= co.waitUntil;
                case Coroutine inner:
                    return inner.finished;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return true;
            }
        }

        static void Advance(Coroutine co)
        {
            co.waitingOn = null;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch
                {
                    co.finished = true;
                    // A coroutine that throws is marked finished, and the exception propagates to
                    // the caller of StartCoroutine or out of Step. Unity instead logs the
                    // exception and stops only that coroutine.
                    throw;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is WaitForSeconds wait)
                {
                    co.waitingOn = wait;
                    co.waitUntil = Time.time + wait.seconds;
                    return;
                }
                if (current is CustomYieldInstruction custom)
                {
                    if (!custom.keepWaiting) continue;
                    co.waitingOn = custom;
                    return;
                }
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingOn = current;
                return;
            }
            co.finished = true;
        }

        internal static void ScheduleInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, Time.time + delay));
        }

        static void RunInvokes()
        {
            foreach (var entry in invokes.ToArray())
            {
                if (entry.at > Time.time) continue;
                invokes.Remove(entry);
                if (entry.target.destroyed) continue;
                Call(entry.target, entry.method);
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float delay) =>
            pendingDestroys.Add((obj, delay <= 0f ? -1f : Time.time + delay));

        static void FlushDestroys()
        {
            foreach (var entry in pendingDestroys.ToArray())
            {
                if (entry.at > Time.time) continue;
                pendingDestroys.Remove(entry);
                DestroyNow(entry.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            // A Transform passed here is only flagged as destroyed. Unity refuses to destroy a
            // Transform and logs an error instead.
            if (obj is GameObject go) DestroyTree(go);
            else if (obj is Component c && !(c is Transform)) DestroyComponent(c);
            else obj.destroyed = true;
        }

        // The engine's lists are swept once, for the whole tree (a scene holds thousands of objects).
        static void DestroyTree(GameObject go, bool top = true)
        {
            if (go.destroyed) return;
            bool live = go.IsLive;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject, false);
            foreach (Component c in go.components.ToArray())
            {
                if (live && c.enabledNotified)
                {
                    c.enabledNotified = false;
                    SafeCall(c, "OnDisable");
                }
                if (c.awoken) SafeCall(c, "OnDestroy");
                c.destroyed = true;
                if (c is MonoBehaviour mb) StopCoroutinesOf(mb);
            }
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            if (!top) return;
            objects.RemoveAll(x => x.destroyed);
            components.RemoveAll(x => x.destroyed);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.enabledNotified && c.gameObject.IsLive)
            {
                c.enabledNotified = false;
                SafeCall(c, "OnDisable");
            }
            if (c.awoken) SafeCall(c, "OnDestroy");
            c.destroyed = true;
            if (c is MonoBehaviour mb) StopCoroutinesOf(mb);
            c.gameObject.components.Remove(c);
            components.Remove(c);
        }

        static void SafeCall(Component c, string method)
        {
            try { Call(c, method); }
            catch (Exception e) { Debug.LogError(e.ToString()); }
        }

        // ---- scenes ----

        internal static void LoadSceneNow(string name)
        {
            if (!sceneBuilders.TryGetValue(name, out Action builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: the host registered no builder for it.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyTree(go);
            foreach (var entry in pendingDestroys.ToArray())
                if (entry.obj.destroyed) pendingDestroys.Remove(entry);
            currentSceneId++;
            activeSceneName = name;
            Build(builder);
            SceneManager.RaiseSceneLoaded(name);
        }
    }
}
