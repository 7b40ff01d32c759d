// Stand-in for the Unity engine (UnityEngine): the player loop the host drives, coroutines, destroy queue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal int m_WaitFrame;
        internal float m_WaitUntil;
        internal bool m_EndOfFrame;
        internal bool m_Done;

        internal bool Ready => !m_EndOfFrame && Time.frameCount > m_WaitFrame && Time.time >= m_WaitUntil;
    }

    public static partial class EngineHost
    {
        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<(Object obj, float time)> s_DestroyQueue = new List<(Object, float)>();
        private static readonly List<Action> s_NextFrame = new List<Action>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Exceptions thrown by scripts (messages, coroutines, callbacks) that the loop caught and printed.
        public static int ExceptionCount;

        public static event Action OnReset;

        public static IEnumerable<GameObject> AllObjects => s_Objects.FindAll(go => !go.m_Destroyed);

        // The live list (may hold objects destroyed this frame): for engine queries that don't change the scene.
        internal static List<GameObject> Objects => s_Objects;

        internal static void Register(GameObject go) => s_Objects.Add(go);

        /// <summary>
        /// Unlike Unity's player loop, a step has no FixedUpdate, physics or rendering; it runs
        /// next-frame callbacks, Start, Update, coroutines, LateUpdate, end-of-frame coroutines,
        /// then due destroys.
        /// </summary>
        public static void Step(float dt)
        {
            Time.frameCount++;
            // No cap is applied here, while Unity limits deltaTime to Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledDeltaTime = dt;
            Time.time += Time.deltaTime;
            Input.s_Down.UnionWith(Input.s_Pending);
            Input.s_Pending.Clear();

            Action[] callbacks = s_NextFrame.ToArray();
            s_NextFrame.Clear();
            foreach (Action a in callbacks)
            {
                Guard(a);
            }

            Behaviour[] all = s_Behaviours.ToArray();
            foreach (Behaviour b in all)
            {
                if (b is MonoBehaviour m && !m.m_Started && m.m_Awoken && Live(m))
                {
                    m.m_Started = true;
                    if (Call(m, "Start") is IEnumerator routine)
                    {
                        StartCoroutine(m, routine);
                    }
                }
            }
            foreach (Behaviour b in all)
            {
                if (!Live(b))
                {
                    continue;
                }
                if (b is MonoBehaviour m)
                {
                    if (m.m_Started)
                    {
                        Call(m, "Update");
                    }
                }
                else
                {
                    Guard(b.EngineUpdate);
                }
            }
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && co.Ready)
                {
                    Advance(co);
                }
            }
            foreach (Behaviour b in all)
            {
                if (b is MonoBehaviour m && m.m_Started && Live(m))
                {
                    Call(m, "LateUpdate");
                }
            }
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && co.m_EndOfFrame)
                {
                    co.m_EndOfFrame = false;
                    Advance(co);
                }
            }
            foreach (var item in s_DestroyQueue.ToArray())
            {
                if (item.time <= Time.time)
                {
                    s_DestroyQueue.Remove(item);
                    DestroyNow(item.obj);
                }
            }
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Objects.RemoveAll(go => go.m_Destroyed);
            Input.s_Down.Clear();
        }

        public static void Run(float seconds, float step)
        {
            int n = (int)Math.Round(seconds / step);
            for (int i = 0; i < n; i++)
            {
                Step(step);
            }
        }

        public static void PressKey(KeyCode key) => Input.s_Pending.Add(key);

        public static void SendPause(bool paused) => Broadcast("OnApplicationPause", paused);

        public static void SendFocus(bool focused) => Broadcast("OnApplicationFocus", focused);

        /// <summary>
        /// Unlike quitting in Unity, this only sends the message: no object is disabled or
        /// destroyed, so no OnDisable or OnDestroy follows.
        /// </summary>
        public static void SendQuit() => Broadcast("OnApplicationQuit");

        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.transform.m_Parent == null)
                {
                    DestroyNow(go);
                }
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_DestroyQueue.Clear();
            s_NextFrame.Clear();
            s_Assets.Clear();
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.s_Pending.Clear();
            Input.s_Down.Clear();
            ExceptionCount = 0;
            PlayerPrefs.s_Ints = null;
            OnReset?.Invoke();
        }

        // Runs an action on the next frame, before Update (used by asynchronous loads).
        internal static void NextFrame(Action a) => s_NextFrame.Add(a);

        private static bool Live(Behaviour b) => !b.m_Destroyed && b.isActiveAndEnabled;

        private static void Broadcast(string message, params object[] args)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b is MonoBehaviour m && m.m_Awoken && Live(m))
                {
                    Call(m, message, args);
                }
            }
        }

        internal static void Report(Exception e)
        {
            ExceptionCount++;
            Debug.LogException(e);
        }

        internal static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        // Calls a Unity message (Awake, Update, ...) if the script declares it; returns its result.
        internal static object Call(MonoBehaviour m, string message, params object[] args)
        {
            var key = (m.GetType(), message, args.Length);
            if (!s_Methods.TryGetValue(key, out MethodInfo mi))
            {
                for (Type t = m.GetType(); mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    mi = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        x => x.Name == message && x.GetParameters().Length == args.Length);
                }
                s_Methods[key] = mi;
            }
            if (mi == null)
            {
                return null;
            }
            try
            {
                return mi.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return ReplaceTransform(go, type);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (go.m_BlankName != null)
            {
                FillFields(c);
            }
            if (!go.m_IsAsset && c is Behaviour b)
            {
                s_Behaviours.Add(b);
                if (b is MonoBehaviour m && go.activeInHierarchy)
                {
                    Awaken(m);
                }
            }
            return c;
        }

        // A RectTransform (or other Transform kind) takes the place of the plain Transform.
        private static Transform ReplaceTransform(GameObject go, Type type)
        {
            Transform old = go.transform;
            if (type.IsInstanceOfType(old))
            {
                return old;
            }
            var t = (Transform)Activator.CreateInstance(type, true);
            t.m_GameObject = go;
            t.m_LocalPosition = old.m_LocalPosition;
            t.m_LocalRotation = old.m_LocalRotation;
            t.m_LocalScale = old.m_LocalScale;
            t.m_Parent = old.m_Parent;
            t.m_Children.AddRange(old.m_Children);
            foreach (Transform child in t.m_Children)
            {
                child.m_Parent = t;
            }
            if (t.m_Parent != null)
            {
                t.m_Parent.m_Children[t.m_Parent.m_Children.IndexOf(old)] = t;
            }
            go.m_Components[0] = t;
            old.m_Destroyed = true;
            return t;
        }

        private static void Awaken(MonoBehaviour m)
        {
            m.m_Awoken = true;
            Call(m, "Awake");
            if (m.enabled && !m.m_Destroyed && m.gameObject.activeInHierarchy)
            {
                Call(m, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool before)
        {
            if (!go.m_IsAsset && before != go.activeInHierarchy)
            {
                Propagate(go, !before);
            }
        }

        private static void Propagate(GameObject go, bool on)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is not MonoBehaviour m || m.m_Destroyed)
                {
                    continue;
                }
                if (on && !m.m_Awoken)
                {
                    Awaken(m);
                }
                else if (m.enabled && m.m_Awoken)
                {
                    if (!on)
                    {
                        StopCoroutine(m);
                    }
                    Call(m, on ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    Propagate(child.gameObject, on);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour m && m.m_Awoken && !b.gameObject.m_IsAsset && b.gameObject.activeInHierarchy)
            {
                Call(m, b.enabled ? "OnEnable" : "OnDisable");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy || owner.gameObject.m_IsAsset)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine };
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
        }

        // Stops all of the owner's coroutines.
        internal static void StopCoroutine(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Owner == (object)owner)
                {
                    StopCoroutine(co);
                }
            }
        }

        // Runs the routine to its next yield: WaitForSeconds and WaitForEndOfFrame wait as in Unity,
        // anything else waits one frame (no routine yields a nested routine or coroutine).
        private static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                StopCoroutine(co);
                return;
            }
            if (!more)
            {
                StopCoroutine(co);
                return;
            }
            co.m_WaitUntil = 0;
            co.m_EndOfFrame = false;
            co.m_WaitFrame = Time.frameCount;
            switch (co.m_Routine.Current)
            {
                case WaitForSeconds w:
                    co.m_WaitUntil = Time.time + w.m_Seconds;
                    break;
                case WaitForEndOfFrame:
                    co.m_EndOfFrame = true;
                    break;
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj)
            {
                s_DestroyQueue.Add((obj, Time.time + delay));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            // Object.Destroy also queues components, and one reaching this cast throws
            // InvalidCastException out of Step (the destroy loop is not guarded), whereas Unity
            // removes just that component.
            var go = (GameObject)obj;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.m_Components.ToArray())
            {
                DestroyComponent(c, active);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            go.transform.m_Parent?.m_Children.Remove(go.transform);
            go.transform.m_Parent = null;
            go.m_Destroyed = true;
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour m && m.m_Awoken && !c.gameObject.m_IsAsset)
            {
                StopCoroutine(m);
                if (active && m.enabled)
                {
                    Call(m, "OnDisable");
                }
                Call(m, "OnDestroy");
                StopCoroutine(m);
            }
            c.m_Destroyed = true;
        }
    }
}
