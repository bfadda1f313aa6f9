/*
 * Stand-in for UnityEngine.Component: something attached to a GameObject. Also carries the life
 * cycle bookkeeping: messages (Awake, OnEnable, Start, Update, ...) are found by reflection on
 * the component's own methods, public or private, and sent by GameObject and EngineLoop.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        private static Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();

        internal GameObject m_gameObject;
        internal bool m_awoken;
        internal bool m_started;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.m_transform; } }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_gameObject.GetComponentInParent<T>();
        }

        internal virtual bool IsOn
        {
            get { return true; }
        }

        internal override bool InScene()
        {
            return m_gameObject.Running;
        }

        // Ready for Start/Update: alive, on a running GameObject and enabled.
        internal bool Ready
        {
            get { return !m_destroyed && m_gameObject.Running && IsOn; }
        }

        internal object Send(string message)
        {
            Type type = GetType();
            if (!s_messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_messages[(type, message)] = m;
            }
            return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal void Wake()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Send("Awake");
            }
            if (IsOn && !m_destroyed)
                Send("OnEnable");
        }

        internal void Sleep()
        {
            if (m_awoken && IsOn)
                Send("OnDisable");
            if (this is MonoBehaviour mb)
                mb.StopAllCoroutines();
        }

        internal void DestroyComponent()
        {
            // A Transform is skipped silently here; Unity also refuses to destroy it but logs an
            // error.
            if (m_destroyed || this is Transform)
                return;
            if (m_gameObject.Running)
                Sleep();
            if (m_awoken)
                Send("OnDestroy");
            m_gameObject.m_components.Remove(this);
            Kill();
        }
    }
}
