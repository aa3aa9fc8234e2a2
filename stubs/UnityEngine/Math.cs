// Stand-in for the Unity engine: Vector3, Quaternion and Mathf, handing on to System.Numerics.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _X, float _Y, float _Z)
        {
            x = _X;
            y = _Y;
            z = _Z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public float magnitude { get { return ToNumerics().Length(); } }

        public static Vector3 operator +(Vector3 _A, Vector3 _B) { return new Vector3(_A.x + _B.x, _A.y + _B.y, _A.z + _B.z); }
        public static Vector3 operator -(Vector3 _A, Vector3 _B) { return new Vector3(_A.x - _B.x, _A.y - _B.y, _A.z - _B.z); }
        public static Vector3 operator *(Vector3 _A, float _D) { return new Vector3(_A.x * _D, _A.y * _D, _A.z * _D); }

        public static float Dot(Vector3 _A, Vector3 _B)
        {
            return Numerics.Vector3.Dot(_A.ToNumerics(), _B.ToNumerics());
        }

        /// <summary>
        /// Turns the direction from _A to _B and interpolates the length; _T is kept within 0..1.
        /// </summary>
        public static Vector3 Slerp(Vector3 _A, Vector3 _B, float _T)
        {
            _T = Math.Clamp(_T, 0.0f, 1.0f);
            float lengthA = _A.magnitude, lengthB = _B.magnitude;
            if (lengthA == 0 || lengthB == 0) return _A + (_B - _A) * _T;
            Quaternion turn = Quaternion.FromTo(_A, _B);
            Quaternion part = new Quaternion(Numerics.Quaternion.Slerp(Numerics.Quaternion.Identity, turn.m_Value, _T));
            return part.Rotate(_A * (1.0f / lengthA)) * (lengthA + (lengthB - lengthA) * _T);
        }

        internal Numerics.Vector3 ToNumerics() { return new Numerics.Vector3(x, y, z); }

        internal static Vector3 From(Numerics.Vector3 _V) { return new Vector3(_V.X, _V.Y, _V.Z); }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    [Serializable]
    public struct Quaternion
    {
        internal Numerics.Quaternion m_Value;

        internal Quaternion(Numerics.Quaternion _Value)
        {
            m_Value = _Value;
        }

        public static Quaternion identity { get { return new Quaternion(Numerics.Quaternion.Identity); } }

        /// <summary>
        /// _T is kept within 0..1.
        /// </summary>
        public static Quaternion Slerp(Quaternion _A, Quaternion _B, float _T)
        {
            return new Quaternion(Numerics.Quaternion.Slerp(_A.m_Value, _B.m_Value, Math.Clamp(_T, 0.0f, 1.0f)));
        }

        /// <summary>
        /// A rotation of _Angle degrees around _Axis.
        /// </summary>
        public static Quaternion AngleAxis(float _Angle, Vector3 _Axis)
        {
            return new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(_Axis.ToNumerics()), _Angle * MathF.PI / 180.0f));
        }

        /// <summary>
        /// The shortest rotation that turns direction _From onto direction _To.
        /// </summary>
        internal static Quaternion FromTo(Vector3 _From, Vector3 _To)
        {
            Numerics.Vector3 from = Numerics.Vector3.Normalize(_From.ToNumerics()), to = Numerics.Vector3.Normalize(_To.ToNumerics());
            float dot = Math.Clamp(Numerics.Vector3.Dot(from, to), -1.0f, 1.0f);
            Numerics.Vector3 axis = Numerics.Vector3.Cross(from, to);
            if (axis.LengthSquared() < 1e-12f)
            {
                if (dot > 0) return identity;
                axis = Numerics.Vector3.Cross(from, Math.Abs(from.X) < 0.9f ? Numerics.Vector3.UnitX : Numerics.Vector3.UnitY);
            }
            return new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(axis), MathF.Acos(dot)));
        }

        internal Vector3 Rotate(Vector3 _V) { return Vector3.From(Numerics.Vector3.Transform(_V.ToNumerics(), m_Value)); }

        /// <summary>
        /// This rotation, then _Local inside it (Unity's this * _Local).
        /// </summary>
        internal Quaternion Then(Quaternion _Local) { return new Quaternion(Numerics.Quaternion.Normalize(m_Value * _Local.m_Value)); }

        internal Quaternion Inverse() { return new Quaternion(Numerics.Quaternion.Inverse(m_Value)); }

        internal Vector3 EulerAngles()
        {
            Vector3 forward = Rotate(new Vector3(0, 0, 1)), up = Rotate(Vector3.up), right = Rotate(Vector3.right);
            float x = MathF.Asin(Math.Clamp(-forward.y, -1.0f, 1.0f));
            float y = MathF.Atan2(forward.x, forward.z);
            float z = MathF.Atan2(right.y, up.y);
            return new Vector3(Degrees(x), Degrees(y), Degrees(z));
        }

        static float Degrees(float _Radians)
        {
            float degrees = _Radians * 180.0f / MathF.PI % 360.0f;
            return degrees < 0 ? degrees + 360.0f : degrees + 0.0f;
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static int Clamp(int _Value, int _Min, int _Max)
        {
            return Math.Clamp(_Value, _Min, _Max);
        }

        public static int FloorToInt(float _Value)
        {
            return (int)Math.Floor(_Value);
        }
    }
}
