// Stand-in for Unity's Component, Behaviour and MonoBehaviour, with coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (this is MonoBehaviour mb)
                {
                    if (value)
                        mb.Activate();
                    else
                        mb.Deactivate(false);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_On;
        internal bool m_Started;

        // Awake once, then OnEnable, when the object is active in the hierarchy.
        internal void Activate()
        {
            if (m_Destroyed || !gameObject.activeInHierarchy)
                return;
            if (!m_Awoken)
            {
                m_Awoken = true;
                PlayerLoop.Call(this, "Awake");
            }
            if (m_Enabled && !m_On && gameObject.activeInHierarchy)
            {
                m_On = true;
                PlayerLoop.Call(this, "OnEnable");
            }
        }

        internal void Deactivate(bool objectOff)
        {
            if (objectOff)
                StopAllCoroutines();
            if (m_On)
            {
                m_On = false;
                PlayerLoop.Call(this, "OnDisable");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + name + " is inactive");
                c.m_Done = true;
                return c;
            }
            PlayerLoop.s_Coroutines.Add(c);
            // An exception thrown in the routine's first run reaches the caller here, whereas
            // Unity logs it and ends the coroutine.
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.m_Done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in PlayerLoop.s_Coroutines)
            {
                if (c.m_Owner == this)
                    c.m_Done = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.s_Invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () =>
            {
                if (!m_Destroyed)
                    PlayerLoop.Call(this, methodName);
            }));
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal bool m_Done;
        private Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private object m_Wait;
        private float m_ResumeAt;
        private int m_Frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (m_Frame == Time.frameCount)
                    return false;
                if (m_Wait is WaitForSeconds)
                    return Time.time + 0.0001f >= m_ResumeAt;
                if (m_Wait is WaitUntil until)
                    return until.m_Predicate();
                if (m_Wait is Coroutine other)
                    return other.m_Done;
                // WaitForEndOfFrame, like null or any other value, resumes only on a later frame,
                // whereas Unity resumes it at the end of the frame it was yielded in.
                return true;
            }
        }

        // Runs the routine (and routines it yields) up to its next wait.
        internal void Step()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more = top.MoveNext();
                if (m_Done)
                    return;
                if (!more)
                {
                    m_Stack.Pop();
                    m_Done = m_Stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = top.Current;
                m_Frame = Time.frameCount;
                if (m_Wait is WaitForSeconds wait)
                    m_ResumeAt = Time.time + wait.m_Seconds;
                return;
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }
    }
}
