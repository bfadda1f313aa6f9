/*
 * Stand-in for UnityEngine.GameObject: a named node holding a Transform and components. It runs
 * its components' life cycle when it becomes active in a running hierarchy (Awake once, then
 * OnEnable) and when it stops (OnDisable). A GameObject tree registered as a prefab asset
 * (Resources.Register) is outside the scene: it runs nothing and is not found, only cloned.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_asset;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
        }

        public Transform transform { get { return m_transform; } }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && ((object)m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy); }
        }

        // Active in the running scene: life cycle messages go only to these.
        internal bool Running
        {
            get { return !m_asset && !m_destroyed && activeInHierarchy; }
        }

        internal override bool InScene()
        {
            return Running;
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            bool was = Running;
            m_activeSelf = value;
            Changed(was);
        }

        internal void Changed(bool was)
        {
            if (was == Running)
                return;
            if (was)
                Deactivate();
            else
                Activate();
        }

        private void Activate()
        {
            foreach (Component c in m_components.ToArray())
                if (!c.m_destroyed && Running)
                    c.Wake();
            foreach (Transform child in m_transform.m_children.ToArray())
                if (child.m_gameObject.m_activeSelf && Running)
                    child.m_gameObject.Activate();
        }

        private void Deactivate()
        {
            foreach (Transform child in m_transform.m_children.ToArray())
                if (child.m_gameObject.m_activeSelf)
                    child.m_gameObject.Deactivate();
            foreach (Component c in m_components.ToArray())
                c.Sleep();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            // Any added Transform replaces the current one here, while Unity allows this only for
            // RectTransform and refuses a second plain Transform.
            if (c is Transform t)
            {
                m_transform.ReplaceWith(t);
                m_components[0] = m_transform = t;
                return t;
            }
            m_components.Add(c);
            if (Running)
                c.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        private void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            foreach (Component c in m_components)
                if (c is T t)
                    list.Add(t);
            foreach (Transform child in m_transform.m_children)
                child.m_gameObject.Collect(list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; (object)t != null; t = t.m_parent)
                if (t.m_gameObject.activeInHierarchy && t.m_gameObject.GetComponent<T>() is T found)
                    return found;
            return default(T);
        }

        // A copy of this tree with fresh components (fields are copied by Object.Instantiate);
        // every original object is mapped to its copy.
        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var copy = new GameObject(name);
            if (m_transform is RectTransform)
                copy.AddComponent<RectTransform>();
            copy.m_activeSelf = m_activeSelf;
            copy.tag = tag;
            m_transform.CopyTo(copy.m_transform);
            map[this] = copy;
            map[m_transform] = copy.m_transform;
            foreach (Component c in m_components)
            {
                if (c is Transform)
                    continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_gameObject = copy;
                copy.m_components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in m_transform.m_children)
            {
                Transform t = child.m_gameObject.CloneTree(map).m_transform;
                t.m_parent = copy.m_transform;
                copy.m_transform.m_children.Add(t);
            }
            return copy;
        }

        // Makes this tree a prefab asset, saved active: out of the scene, cloned by Instantiate.
        internal void MakeAsset(bool root)
        {
            m_asset = true;
            m_activeSelf |= root;
            foreach (Transform child in m_transform.m_children)
                child.m_gameObject.MakeAsset(false);
        }

        internal void DestroyTree()
        {
            if (m_destroyed)
                return;
            foreach (Transform child in m_transform.m_children.ToArray())
                child.m_gameObject.DestroyTree();
            foreach (Component c in m_components.ToArray())
                c.DestroyComponent();
            if ((object)m_transform.m_parent != null)
                m_transform.m_parent.m_children.Remove(m_transform);
            m_transform.Kill();
            Kill();
        }
    }
}
