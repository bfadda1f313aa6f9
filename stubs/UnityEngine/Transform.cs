/*
 * Stand-in for UnityEngine.Transform: position, rotation and scale relative to a parent, and the
 * hierarchy of children. World values are computed through the parents.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if ((object)parent == m_parent)
                return;
            bool was = m_gameObject.Running;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if ((object)m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = parent;
            if ((object)parent != null)
                parent.m_children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 p = (object)parent != null ? parent.lossyScale : Vector3.one;
                localScale = new Vector3(scale.x / p.x, scale.y / p.y, scale.z / p.z);
            }
            m_gameObject.Changed(was);
        }

        public int childCount { get { return m_children.Count; } }

        public Transform GetChild(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException from the list here, where
            // Unity throws a UnityException.
            return m_children[index];
        }

        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; (object)t != null; t = t.m_parent)
                if (t == parent)
                    return true;
            return false;
        }

        public void SetAsFirstSibling()
        {
            // A root transform keeps its place in this stub, unlike Unity, which moves it to the
            // front of the scene's root objects.
            if ((object)m_parent == null)
                return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Insert(0, this);
        }

        public Vector3 position
        {
            get { return (object)m_parent != null ? m_parent.TransformPoint(localPosition) : localPosition; }
            set { localPosition = (object)m_parent != null ? m_parent.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return (object)m_parent != null ? m_parent.rotation * localRotation : localRotation; }
            set { localRotation = (object)m_parent != null ? Quaternion.Inverse(m_parent.rotation) * value : value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return (object)m_parent != null ? Vector3.Scale(m_parent.lossyScale, localScale) : localScale; }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, position);
            return (object)m_parent != null ? m_parent.TransformPoint(p) : p;
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = (object)m_parent != null ? m_parent.InverseTransformPoint(position) : position;
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            Vector3 s = localScale;
            return new Vector3(s.x != 0f ? p.x / s.x : 0f, s.y != 0f ? p.y / s.y : 0f, s.z != 0f ? p.z / s.z : 0f);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }

        internal virtual void CopyTo(Transform other)
        {
            other.localPosition = localPosition;
            other.localRotation = localRotation;
            other.localScale = localScale;
        }

        // Hands this transform's place in the hierarchy to a new one (a RectTransform replacing it).
        internal void ReplaceWith(Transform other)
        {
            CopyTo(other);
            other.m_parent = m_parent;
            if ((object)m_parent != null)
                m_parent.m_children[m_parent.m_children.IndexOf(this)] = other;
            other.m_children = m_children;
            foreach (Transform child in m_children)
                child.m_parent = other;
            Kill();
        }
    }
}
