// Stand-in for Unity's player loop: the host runs frames; Start, Update, coroutines and Invokes run in them.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 1f / 60f;
        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static List<KeyValuePair<float, Action>> s_Invokes = new List<KeyValuePair<float, Action>>();
        private static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        /// <summary>The scene's root objects, in the order they were made.</summary>
        public static List<GameObject> Roots()
        {
            return s_Objects.FindAll(o => o.transform.parent == null);
        }

        public static void Frame()
        {
            Time.frameCount++;
            // Time.deltaTime is always exactly 1/60 s here, unlike Unity, where it is the measured
            // time between frames.
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            MonoBehaviour[] behaviours = s_Behaviours.ToArray();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.m_On && !b.m_Started && !b.m_Destroyed)
                {
                    b.m_Started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.m_On && b.m_Started && !b.m_Destroyed)
                    Call(b, "Update");
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Owner.m_Destroyed || !c.m_Owner.gameObject.activeInHierarchy)
                    c.m_Done = true;
                else if (!c.m_Done && c.Ready)
                    c.Step();
            }
            foreach (KeyValuePair<float, Action> invoke in s_Invokes.ToArray())
            {
                if (invoke.Key <= Time.time + 0.0001f)
                {
                    s_Invokes.Remove(invoke);
                    invoke.Value();
                }
            }
        }

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        /// <summary>Destroys every object: the next scene starts from nothing.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
                go.MarkDestroyed();
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            Time.time = 0f;
            Time.frameCount = 0;
        }

        // Calls a parameterless method declared on the type or a base type, of any access level.
        internal static void Call(object target, string method)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + method;
            if (!s_Methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_Methods[key] = info;
            }
            try
            {
                info?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                // An exception from Start or Update leaves Frame at once and skips the rest of
                // that frame here, unlike Unity, which logs it and still runs the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
