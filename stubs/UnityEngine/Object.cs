/*
 * Stand-in for UnityEngine.Object, the base of every engine object. Live objects sit in one
 * registry in creation order; a destroyed object equals null and converts to false. Instantiate
 * clones a GameObject tree (components' fields copied by reflection, references into the original
 * tree pointed at the clone's own objects, also inside arrays and lists) or a plain object.
 * Destroy takes effect at the end of the frame, DestroyImmediate at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal static List<Object> s_live = new List<Object>();
        internal static List<Object> s_pendingDestroy = new List<Object>();

        internal bool m_destroyed;
        private string m_name = "";

        public Object()
        {
            s_live.Add(this);
        }

        public string name
        {
            get { Component c = this as Component; return (object)c != null ? c.gameObject.name : m_name; }
            set { Component c = this as Component; if ((object)c != null) c.gameObject.name = value; else m_name = value; }
        }

        public static implicit operator bool(Object exists)
        {
            return exists != null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_destroyed, bNull = (object)b == null || b.m_destroyed;
            return aNull || bNull ? aNull && bNull : (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return (other == null || other is Object) && this == (other as Object);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Whether the object takes part in the running scene (components: an active, non-asset object).
        internal virtual bool InScene()
        {
            return true;
        }

        internal void Kill()
        {
            m_destroyed = true;
            s_live.Remove(this);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in s_live)
                if (o is T t && o.InScene())
                    return t;
            return null;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null && !s_pendingDestroy.Contains(obj))
                s_pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
                go.DestroyTree();
            else if (obj is Component c)
                c.DestroyComponent();
            else
                obj.Kill();
        }

        internal static void FlushDestroys()
        {
            while (s_pendingDestroy.Count > 0)
            {
                Object[] pending = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object o in pending)
                    DestroyImmediate(o);
            }
        }

        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Component comp = original as Component;
            GameObject go = (object)comp != null ? comp.gameObject : original as GameObject;
            if ((object)go == null)
            {
                // The copy starts as a shallow clone, so collections other than arrays and
                // List<T>, such as a Material's texture table, stay shared with the original,
                // while a Unity clone is independent.
                Object copy = (Object)((Object)original).MemberwiseClone();
                s_live.Add(copy);
                CopyFields(original, copy, map, 0);
                copy.m_name = original.name + "(Clone)";
                return (T)copy;
            }
            GameObject root = go.CloneTree(map);
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, map, 0);
            root.name = go.name + "(Clone)";
            root.m_activeSelf = false;
            root.transform.SetParent(parent, false);
            if ((object)parent == null)
            {
                root.transform.position = go.transform.position;
                root.transform.rotation = go.transform.rotation;
            }
            root.SetActive(go.m_activeSelf);
            return (T)map[original];
        }

        // Copies the fields the engine would serialize: all of an engine type's, a game type's
        // public and [SerializeField] ones. The engine's own bookkeeping (Object, Component) stays.
        private static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t.Assembly == typeof(Object).Assembly || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
                        f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        private static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || depth > 10)
                return v;
            if (map.TryGetValue(v, out object mapped))
                return mapped;
            Type t = v.GetType();
            if (v is Array a)
            {
                if (t.GetElementType().IsValueType || t.GetElementType() == typeof(string))
                    return a.Clone();
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v)
                    copy.Add(CopyValue(e, map, depth + 1));
                return copy;
            }
            if (t.IsClass && !(v is Object) && !(v is Delegate) && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            // Other references, such as a Dictionary, are shared with the original; Unity does not
            // serialize those, so its clone keeps what its own field initializers made.
            return v;
        }
    }
}
