// Stand-in for the Unity engine (not the real engine): the player loop. It keeps every object,
// calls the scripts' messages in Unity's order, runs coroutines and Invokes, renders nothing and
// loads scenes by calling the host's builder for the scene's name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        private static readonly List<Component> pendingWake = new List<Component>();
        private static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();
        private static int deferDepth;
        internal static string pendingScene;
        internal static string activeScene = "";
        internal static bool inFixed;
        internal static int frame;
        private static float fixedAccumulator;

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.ToArray().Where(g => !g.destroyed);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        // ---- waking ----------------------------------------------------------------------

        internal static void Attached(Component c)
        {
            if (!(c is MonoBehaviour mb))
            {
                c.awoken = true;
                return;
            }
            behaviours.Add(mb);
            if (deferDepth > 0) pendingWake.Add(c);
            else if (c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void BeginDefer()
        {
            deferDepth++;
        }

        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            while (pendingWake.Count > 0)
            {
                Component[] batch = pendingWake.ToArray();
                pendingWake.Clear();
                foreach (Component c in batch)
                {
                    if (!c.destroyed && !c.awoken && c.gameObject.activeInHierarchy) Wake(c);
                }
            }
        }

        private static void Wake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (!c.destroyed && c is Behaviour b && b.isEnabled && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go))
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c.destroyed || !g.activeInHierarchy) continue;
                    if (!c.awoken)
                    {
                        if (deferDepth > 0) { if (!pendingWake.Contains(c)) pendingWake.Add(c); }
                        else Wake(c);
                    }
                    else if (c is MonoBehaviour b && b.isEnabled)
                    {
                        Call(c, "OnEnable");
                    }
                }
            }
        }

        internal static void Deactivate(GameObject go, bool alreadyChanged = false)
        {
            foreach (GameObject g in Hierarchy(go))
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || c.destroyed) continue;
                    StopCoroutines(b, null);
                    if (b.awoken && b.isEnabled) Call(b, "OnDisable");
                }
            }
        }

        // The object and its descendants that are active relative to it.
        private static List<GameObject> Hierarchy(GameObject go)
        {
            var list = new List<GameObject>();
            void Walk(Transform t, bool root)
            {
                if (!root && !t.gameObject.selfActive) return;
                list.Add(t.gameObject);
                foreach (Transform child in t.children.ToArray()) Walk(child, false);
            }
            Walk(go.transform, true);
            return list;
        }

        // ---- messages --------------------------------------------------------------------

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
            }
            methodCache[(type, name)] = found;
            return found;
        }

        internal static bool Call(Component c, string message, object arg = null, bool hasArg = false)
        {
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { hasArg ? arg : null };
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb && message == "Start") mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Host.ReportException(e.InnerException ?? e);
            }
            return true;
        }

        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
        {
            if (Object.IsNull(go)) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.destroyed) Call(b, methodName, value, hasValue);
            }
        }

        private static void Broadcast(string message, bool needsStart = true)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed || !b.awoken || !b.isEnabled || (needsStart && !b.started) || !b.gameObject.activeInHierarchy) continue;
                Call(b, message);
            }
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed || !b.awoken || b.started || !b.isEnabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Call(b, "Start");
            }
        }

        // ---- coroutines and invokes ----------------------------------------------------

        internal static void StopCoroutines(MonoBehaviour owner, Coroutine only)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == owner && (only == null || c == only)) { c.done = true; coroutines.Remove(c); }
            }
        }

        internal static void Step(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Host.ReportException(e);
                    co.done = true;
                    break;
                }
                if (co.done) break;
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.Wait(y);
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || Object.IsNull(co.owner) || !co.owner.gameObject.activeInHierarchy) continue;
                if (co.Ready(endOfFrame)) Step(co);
            }
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, Time.time + delay));
        }

        internal static void CancelInvoke(MonoBehaviour target)
        {
            invokes.RemoveAll(i => i.target == (object)target);
        }

        private static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.due > Time.time + 1e-5f) continue;
                invokes.Remove(inv);
                if (!Object.IsNull(inv.target)) Call(inv.target, inv.method);
            }
        }

        // ---- destroying ------------------------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add((obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true).Reverse())
                {
                    foreach (Component c in t.gameObject.components.ToArray()) Remove(c);
                    t.gameObject.destroyed = true;
                }
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.parentTransform = null;
            }
            else if (obj is Transform)
            {
                // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses
                // to destroy a Transform component, logs an error and leaves the object alive.
                DestroyNow(((Transform)obj).gameObject);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.awoken && b.isEnabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                Remove(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void Remove(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour b)
            {
                StopCoroutines(b, null);
                CancelInvoke(b);
                if (b.awoken) Call(b, "OnDestroy");
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        private static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
            {
                if (d.due > Time.time + 1e-5f) continue;
                destroys.Remove(d);
                DestroyNow(d.target);
            }
        }

        // ---- instantiate -----------------------------------------------------------------

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Anything that is neither a GameObject nor a Component throws NotSupportedException
            // in this stub, unlike Unity, whose Instantiate also clones other Objects such as
            // ScriptableObjects.
            if (source == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name);
            var map = new Dictionary<Object, Object>();
            BeginDefer();
            try
            {
                GameObject root = CloneTree(source, map);
                root.name = source.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, position.HasValue);
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
                foreach (var pair in map.ToArray())
                {
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                }
            }
            finally
            {
                EndDefer();
            }
            return (T)map[original is Component ? (Object)original : source];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.layer = source.layer;
            go.selfActive = source.selfActive;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform sr) ((RectTransform)go.transform).sizeDelta = sr.sizeDelta;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
                Attached(copy);
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool script = from is MonoBehaviour;
            Type stop = script ? typeof(MonoBehaviour) : typeof(Component);
            for (Type t = from.GetType(); t != null && t != stop && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    if (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
        }

        private static object MapValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(MapValue(item, map));
                    return newList;
                default:
                    // Plain class instances, dictionaries included, end up shared by reference
                    // between original and clone here, whereas Unity's Instantiate deep-copies
                    // serializable class fields and leaves fields it cannot serialize at the
                    // clone's own initial values.
                    return value;
            }
        }

        // ---- the frame -------------------------------------------------------------------

        internal static void Frame(float dt)
        {
            frame++;
            Time.unscaledDeltaTime = dt;
            // realtimeSinceStartup only adds the dt handed to Frame instead of reading a wall
            // clock as Unity does, so it tracks the host's stepping and not real time.
            Time.realClock += dt;
            Time.realtimeSinceStartup = (float)Time.realClock;
            // No cap is applied here, whereas Unity clamps the frame delta to
            // Time.maximumDeltaTime; a dt of 1 with fixedDeltaTime 0.02 therefore runs 50
            // FixedUpdates and gives a deltaTime of 1.
            float scaled = dt * Time.timeScale;
            fixedAccumulator += scaled;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                // Time.time is not advanced inside this loop, so FixedUpdate reads the previous
                // frame's time, whereas in Unity Time.time returns Time.fixedTime there, which
                // moves on with each fixed step.
                inFixed = true;
                try
                {
                    RunStarts();
                    Broadcast("FixedUpdate");
                    Physics2D.Step(Time.fixedDeltaTime);
                }
                finally
                {
                    inFixed = false;
                }
            }
            Time.deltaTimeValue = scaled;
            Time.clock += scaled;
            Time.levelClock += scaled;
            Time.time = (float)Time.clock;
            Time.timeSinceLevelLoad = (float)Time.levelClock;
            RunStarts();
            Broadcast("Update");
            RunCoroutines(false);
            RunInvokes();
            Broadcast("LateUpdate");
            RenderCheck();
            RunCoroutines(true);
            RunDestroys();
            if (pendingScene != null) LoadPendingScene();
            objects.RemoveAll(g => g.destroyed);
            Input.EndFrame();
        }

        private static void RenderCheck()
        {
            // Only Camera.main is tested and OnWillRenderObject is sent at most once per frame,
            // whereas Unity sends it once for each camera that renders the object.
            Camera cam = Camera.main;
            if (cam == null) return;
            foreach (GameObject go in LiveObjects().Where(g => g.activeInHierarchy).ToArray())
            {
                SpriteRenderer r = go.GetComponent<SpriteRenderer>();
                if (r == null || !r.enabled || !cam.Sees(r)) continue;
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!b.destroyed && b.isEnabled && b.awoken) Call(b, "OnWillRenderObject");
                }
            }
        }

        internal static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in LiveObjects().Where(g => g.transform.parent == null && !g.keptOnLoad).ToArray())
            {
                DestroyNow(go);
            }
            destroys.RemoveAll(d => Object.IsNull(d.target));
            activeScene = name;
            Time.timeSinceLevelLoad = 0;
            Time.levelClock = 0;
            BeginDefer();
            try
            {
                if (sceneBuilders.TryGetValue(name, out Action build)) build();
                else Debug.Log("Scene '" + name + "' has no builder: it loads empty.");
            }
            finally
            {
                EndDefer();
            }
            foreach (AsyncOperation op in pendingOperations) op.isDone = true;
            pendingOperations.Clear();
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            pendingWake.Clear();
            sceneBuilders.Clear();
            pendingOperations.Clear();
            deferDepth = 0;
            pendingScene = null;
            activeScene = "";
            frame = 0;
            fixedAccumulator = 0;
            Time.ResetAll();
            Input.ResetAll();
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) Engine.StopCoroutines(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        private object waitingFor;
        private int yieldFrame;
        private float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Wait(object y)
        {
            waitingFor = y;
            yieldFrame = Engine.frame;
            if (y is WaitForSeconds w) resumeTime = Time.time + w.seconds;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (waitingFor is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            switch (waitingFor)
            {
                case WaitForSeconds _:
                    return Time.time >= resumeTime - 1e-5f;
                case AsyncOperation op:
                    return op.isDone;
                case Coroutine other:
                    return other.done;
                default:
                    return yieldFrame < Engine.frame;
            }
        }
    }

    public static class Time
    {
        internal static float deltaTimeValue;
        // The clocks add up in double precision, so a second of frames is a second.
        internal static double clock, levelClock, realClock;
        public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : deltaTimeValue; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }

        internal static void ResetAll()
        {
            deltaTimeValue = 0;
            fixedDeltaTime = 0.02f;
            time = 0;
            timeScale = 1;
            realtimeSinceStartup = 0;
            timeSinceLevelLoad = 0;
            unscaledDeltaTime = 0;
            clock = levelClock = realClock = 0;
        }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static float GetAxis(string axisName)
        {
            if (axes.TryGetValue(axisName, out float value)) return value;
            // The keys give -1, 0 or 1 at once, as Unity's GetAxisRaw would, whereas Unity's
            // GetAxis eases toward those values by the axis's sensitivity and gravity settings.
            if (axisName == "Horizontal")
            {
                return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
            }
            if (axisName == "Vertical")
            {
                return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
            }
            // An axis name that has no value in axes and is neither Horizontal nor Vertical gives
            // 0 here, whereas Unity throws an ArgumentException for an axis that is not set up.
            return 0f;
        }

        internal static void EndFrame()
        {
            down.Clear();
            ETCInput.EndFrame();
        }

        internal static void ResetAll()
        {
            held.Clear();
            down.Clear();
            axes.Clear();
            ETCInput.ResetAll();
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// These members number from 0 in declaration order, unlike Unity's KeyCode, where Space is
        /// 32 and the letters follow their lowercase ASCII codes, so casts to int differ.
        /// </summary>
        Space,
        A, D, F, S, W,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }
}
