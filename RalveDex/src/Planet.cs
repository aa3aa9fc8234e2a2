/*
 * Turns the planet about the world up axis from a drag vector, scaled by sensitivity and frame
 * time and smoothed by a slerp.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RalveDex;

/// <summary>
/// Classe de gestion de la planète.
/// </summary>
[AddComponentMenu("Scripts/Gameplay Elements/Planet")]
public class Planet : MonoSingleton<Planet>
{
    #region Setting

    [Header("Control settings")]
    [SerializeField]
    private float m_Sensivity = 20f;
    [SerializeField]
    [Range(0.001f, 1f)]
    private float m_SlerpSpeed = 1f;

    #endregion Settings

    #region Callbacks

    private bool CanRotate()
    {
        return true;
    }

    /// <summary>
    /// Tourne la planet sur elle même avec le vecteur de souris.
    /// </summary>
    public void RotatePlanet(Vector3 _Vector, float _DeltaTime)
    {
        if (CanRotate())
        {
            float _Angle = _Vector.magnitude * m_Sensivity * _DeltaTime;

            // The sign of the drag's x component alone picks the direction, while the whole
            // vector's length sets the size. A drag of (-3, 4, 0) has length 5, so with
            // sensitivity 20 and a 0.01 s frame the angle is 1, negated to -1.
            float _Dot = Vector3.Dot(Vector3.right, _Vector);

            if (_Dot < 0)
            {
                _Angle = -_Angle;
            }

            // A slerp speed of 1 sets the target rotation outright.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.AngleAxis(transform.eulerAngles.y + _Angle, Vector3.up), m_SlerpSpeed);
        }
    }

    #endregion Callbacks
}
