// Stand-in for the Unity engine: Camera, Ray, RaycastHit, Physics, Collider (a sphere) and LayerMask.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A perspective camera: 60 degrees of vertical field of view over the screen, pixel (0, 0) at the bottom left.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active camera on an object tagged "MainCamera".
        /// </summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }

        static float FocalLength { get { return Screen.height / 2.0f / MathF.Tan(30.0f * MathF.PI / 180.0f); } }

        /// <summary>
        /// Screen pixels, and the depth along the camera's forward in z.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 _Position)
        {
            Vector3 local = transform.rotation.Inverse().Rotate(_Position - transform.position);
            float scale = FocalLength / local.z;
            return new Vector3(Screen.width / 2.0f + local.x * scale, Screen.height / 2.0f + local.y * scale, local.z);
        }

        public Ray ScreenPointToRay(Vector3 _ScreenPosition)
        {
            Vector3 local = new Vector3(_ScreenPosition.x - Screen.width / 2.0f, _ScreenPosition.y - Screen.height / 2.0f, FocalLength);
            return new Ray(transform.position, transform.rotation.Rotate(local));
        }
    }

    public struct Ray
    {
        public Ray(Vector3 _Origin, Vector3 _Direction)
        {
            origin = _Origin;
            direction = _Direction * (1.0f / _Direction.magnitude);
        }

        internal Vector3 origin { get; }
        internal Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider _Collider, float _Distance)
        {
            collider = _Collider;
            distance = _Distance;
        }

        public Collider collider { get; }
        internal float distance { get; }
    }

    /// <summary>
    /// A sphere: its centre at its object, a radius.
    /// </summary>
    public class Collider : Component
    {
        [SerializeField] float m_Radius = 0.5f;

        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        /// <summary>
        /// The distance to where the ray enters the sphere, or -1 when it misses or starts inside.
        /// </summary>
        internal float Intersect(Ray _Ray)
        {
            Vector3 toCentre = transform.position - _Ray.origin;
            float along = Vector3.Dot(toCentre, _Ray.direction);
            float apart = Vector3.Dot(toCentre, toCentre) - along * along;
            float inside = m_Radius * m_Radius - apart;
            if (inside < 0) return -1;
            float distance = along - MathF.Sqrt(inside);
            return distance >= 0 ? distance : -1;
        }
    }

    public struct LayerMask
    {
        [SerializeField] int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }
    }

    /// <summary>
    /// Rays against the active colliders whose object's layer bit is in the mask.
    /// </summary>
    public static class Physics
    {
        /// <summary>
        /// The nearest hit within the distance.
        /// </summary>
        public static bool Raycast(Ray _Ray, out RaycastHit _Hit, float _MaxDistance, int _LayerMask)
        {
            _Hit = RaycastAll(_Ray, _MaxDistance, _LayerMask).OrderBy(h => h.distance).FirstOrDefault();
            return _Hit.collider != null;
        }

        public static RaycastHit[] RaycastAll(Ray _Ray, float _MaxDistance, int _LayerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (((1 << collider.gameObject.layer) & _LayerMask) == 0) continue;
                float distance = collider.Intersect(_Ray);
                if (distance >= 0 && distance <= _MaxDistance) hits.Add(new RaycastHit(collider, distance));
            }
            return hits.ToArray();
        }
    }
}
