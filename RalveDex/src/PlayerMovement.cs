using UnityEngine;
using System.Collections.Generic;
using RalveDex;

/// <summary>
/// Classe gérant le déplacement du joueur.
/// </summary>
[AddComponentMenu("Scripts/Players/Player Movement")]
public class PlayerMovement : MonoBehaviour
{
    #region References

    private Coroutine m_MovementRoutine = null;

    #endregion References

    #region Settings

    /// <summary>
    /// Le joueur doit-il avancer d'étapes ?
    /// </summary>
    [SerializeField]
    private bool m_UseMoveSteps = false;

    /// <summary>
    /// Durée du déplacement du joueur.
    /// </summary>
    [Header("General settings")]
    [SerializeField]
    [Min(0.1f)]
    private float m_MovementDuration = 2.0f;

    /// <summary>
    /// Courbe de mouvement entre le drapeau de départ et celui d'arrivée.
    /// </summary>
    [Header("Movement animation settings")]
    [SerializeField]
    [AnimCurve(1, 1, AnimCurveColor.Green)]
    private AnimationCurve m_MovementCurve = null;

    Vector3 m_StartPoint = Vector3.zero;
    Vector3 m_EndPoint = Vector3.zero;
    int m_MoveSteps = 0;

    #endregion Settings

    #region Implementation

    /// <summary>
    /// Lance l'animation de déplacement vers le pin donné.
    /// </summary>
    public bool MoveToPin(Pin _Pin)
    {
        // A second call replaces the movement still running.
        CancelRoutine();
        m_MovementRoutine = StartCoroutine(MovementRoutine(_Pin, m_MovementDuration));
        return false;
    }

    /// <summary>
    /// Annule les routines associées au mouvement.
    /// </summary>
    private void CancelRoutine()
    {
        if (m_MovementRoutine != null)
        {
            StopCoroutine(m_MovementRoutine);
            m_MovementRoutine = null;
        }
    }

    /// <summary>
    /// Début de l'animation du déplacement sur la carte.
    /// </summary>
    private void InitMovement(Pin _Pin)
    {
        UIViews.Instance.ChangeView("PlayerMove");

        IntEventsManager.TriggerEvent("Player_StartMove", _Pin.PinID);
        m_StartPoint = transform.position;
        m_EndPoint = _Pin.transform.position;
        m_MoveSteps = GameHelpers.DistancePlayerPin(_Pin);

        // The player faces the destination before moving.
        transform.forward = m_EndPoint - m_StartPoint;
    }



    /// <summary>
    /// Fin de l'animation du déplacement sur la carte.
    /// </summary>
    private void EndMovement(Pin _Pin)
    {
        if (m_UseMoveSteps)
        {
            // With move steps enabled, the distance to the pin, taken when the move started, is spent
            // as steps before the dialog opens.
            GameLoop.Instance.ProcessSteps(m_MoveSteps);
        }

        IntEventsManager.TriggerEvent("Player_EndMove", _Pin.PinID);
        // The player snaps to the pin in case the animation stopped short.
        transform.position = _Pin.transform.position;
        _Pin.ShowDialog();
    }

	/// <summary>
    /// Routine d'animation du déplacement sur la carte.
    /// </summary>
	private System.Collections.IEnumerator MovementRoutine(Pin _Pin, float _MovementDuration)
    {
        InitMovement(_Pin);
        float _Timer = 0.0f;
        while (_Timer < _MovementDuration)
        {
            _Timer += Time.deltaTime;
            // The ratio can pass 1 on the last frame, so the curve is evaluated slightly past its
            // end.
            float _Ratio = _Timer / m_MovementDuration;
            float _Time = m_MovementCurve.Evaluate(_Ratio);

            Vector3 _Planet = Planet.Instance.transform.position;
            // Slerp between positions relative to the planet gives an arc over the surface; the
            // planet centre is added back to place it in the world.
            Vector3 _NextPosition = _Planet + Vector3.Slerp(m_StartPoint - _Planet, m_EndPoint - _Planet, _Time);

            transform.position = _NextPosition;
            // The player stands upright on the surface, its up axis pointing away from the planet
            // centre.
            transform.up = transform.position - _Planet;

            yield return null;
        }

        EndMovement(_Pin);
        m_MovementRoutine = null;
    }

    #endregion Implementation
}
