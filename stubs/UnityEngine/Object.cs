// Stand-in for Unity's Object and GameObject: names, Unity's fake null, Instantiate, Destroy and activation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name;
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object o)
        {
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// A Transform is silently ignored here, whereas Unity logs an error that a Transform can't
        /// be destroyed.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                // Takes effect at once: the object compares equal to null and leaves its parent
                // straight after this call, whereas Unity defers destruction to the end of the
                // current frame.
                bool was = go.activeInHierarchy;
                go.m_ActiveSelf = false;
                if (was)
                    go.Propagate(false);
                go.transform.SetParent(null, false);
                go.MarkDestroyed();
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c is MonoBehaviour mb)
                    mb.Deactivate(true);
                c.gameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
        }

        /// <summary>
        /// Clones the whole hierarchy of the original; public and [SerializeField] fields are copied, and
        /// references to objects inside the original point at their copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            }
            if (copy.activeSelf)
                copy.Propagate(true);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_ActiveSelf = source.activeSelf;
            Transform st = source.transform, ct = copy.transform;
            // The clone's root takes the source's local position, rotation and scale; Unity keeps
            // the source's world position and rotation instead, which differs when the source's
            // parent is moved, rotated or scaled.
            ct.m_LocalPosition = st.m_LocalPosition;
            ct.m_LocalScale = st.m_LocalScale;
            ct.m_LocalEuler = st.m_LocalEuler;
            map[source] = copy;
            map[st] = ct;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform)
                    continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b)
                    ((Behaviour)nc).m_Enabled = b.m_Enabled;
                copy.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = ct;
                ct.m_Children.Add(cc.transform);
            }
            return copy;
        }

        private static void CopyFields(object source, object copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(copy, MapValue(f.GetValue(source), map));
                }
            }
        }

        private static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    result.SetValue(MapValue(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    result.Add(MapValue(item, map));
                return result;
            }
            // Any other object, such as an instance of a plain serializable class or a dictionary,
            // is shared with the original, while Unity gives a serialized class instance its own
            // copy and leaves a dictionary as its field initializer made it.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal bool m_ActiveSelf = true;
        internal List<Component> m_Components = new List<Component>();
        private Transform m_Transform;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            PlayerLoop.s_Objects.Add(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && !m_Destroyed && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy)
                Propagate(!was);
        }

        // Called when this object's activeInHierarchy changed: Awake/OnEnable or OnDisable, down the tree.
        internal void Propagate(bool on)
        {
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (on)
                        mb.Activate();
                    else
                        mb.Deactivate(true);
                }
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf && activeInHierarchy == on)
                    child.gameObject.Propagate(on);
            }
        }

        internal void MarkDestroyed()
        {
            m_Destroyed = true;
            PlayerLoop.s_Objects.Remove(this);
            foreach (Component c in m_Components)
                c.m_Destroyed = true;
            foreach (Transform child in m_Transform.m_Children)
                child.gameObject.MarkDestroyed();
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb)
            {
                PlayerLoop.s_Behaviours.Add(mb);
                if (activeInHierarchy)
                    mb.Activate();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t)
                    return t;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            foreach (Component c in m_Components)
            {
                if (c is T t)
                    found.Add(t);
            }
            foreach (Transform child in m_Transform.m_Children)
                child.gameObject.Collect(found, includeInactive);
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                    PlayerLoop.Call(mb, methodName);
            }
        }
    }
}
