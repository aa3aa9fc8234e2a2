// Stand-in for the Unity engine: Transform and RectTransform, a hierarchy with positions and rotations.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position and rotation of an object; children follow their parent.
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Transform m_Parent = null;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_Parent.rotation.Rotate(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.rotation.Inverse().Rotate(value - m_Parent.position); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation.Then(m_LocalRotation); }
            set { m_LocalRotation = m_Parent == null ? value : m_Parent.rotation.Inverse().Then(value); }
        }

        /// <summary>
        /// In degrees, 0 to 360, in Unity's order: Z, then X, then Y.
        /// </summary>
        public Vector3 eulerAngles { get { return rotation.EulerAngles(); } }

        /// <summary>
        /// Turns the z axis onto the given direction.
        /// </summary>
        public Vector3 forward { set { rotation = Quaternion.FromTo(new Vector3(0, 0, 1), value); } }

        /// <summary>
        /// Turns the y axis onto the given direction.
        /// </summary>
        public Vector3 up { set { rotation = Quaternion.FromTo(Vector3.up, value); } }

        /// <summary>
        /// With _WorldPositionStays the world position and rotation are kept, else the local ones.
        /// </summary>
        public void SetParent(Transform _Parent, bool _WorldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = _Parent;
            if (_Parent != null) _Parent.m_Children.Add(this);
            if (_WorldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        /// <summary>
        /// Stands in the hierarchy where the given transform stood.
        /// </summary>
        internal void TakePlaceOf(Transform _Old)
        {
            m_LocalPosition = _Old.m_LocalPosition;
            m_LocalRotation = _Old.m_LocalRotation;
            m_Parent = _Old.m_Parent;
            if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(_Old)] = this;
            m_Children.AddRange(_Old.m_Children);
            foreach (Transform child in m_Children) child.m_Parent = this;
        }
    }

    /// <summary>
    /// The transform of a UI element.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}
