using UnityEngine;
using RalveDex;

/// <summary>
/// Classe de gestion de la progression du jeu.
/// </summary>
[AddComponentMenu("Scripts/Globals/Game Loop")]
public class GameLoop : MonoSingleton<GameLoop>
{
    #region Progression

    /// <summary>
    /// Nombre d'étapes écoulées depuis le début de la partie.
    /// </summary>
    private int m_ElapsedSteps = 0;

    /// <summary>
    /// La partie est-elle terminée ?
    /// </summary>
    private bool m_IsGameFinished = false;

    #endregion Progression

    #region Base Methods

    /// <summary>
    /// OnEnable
    /// </summary>
    void OnEnable()
    {
        EventsManager.StartListening("Gameplay_Lose", OnDefeat);
    }

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        // Turn 0 is announced at start, since the step loop only announces turns reached later.
        IntEventsManager.TriggerEvent("Gameplay_Trun", 0);
    }

    /// <summary>
    /// OnDisable
    /// </summary>
    void OnDisable()
    {
        EventsManager.StopListening("Gameplay_Lose", OnDefeat);
    }

	#endregion Base Methods

	#region Calbacks

    /// <summary>
    /// Fonction should be called on every Gameplay actions (eg. moving from a pin to another, pressing skip buton, etc.)
    /// </summary>
    public bool ProcessSteps(int _Amount)
    {
        if (!m_IsGameFinished)
        {
            // Each step raises its own events; a step that ends the game still finishes the rest
            // of this call.
            for (int i = 0; i < _Amount; i++)
            {
                m_ElapsedSteps += 1;
                // Step listeners run before the turn and victory checks, so they see the new step
                // count.
                EventsManager.TriggerEvent("Gameplay_Step");

                GameTiming _Timing = GameSettings.Instance.GetGameTimingAt(m_ElapsedSteps);
                // A turn begins when the steps within the turn return to zero.
                if (_Timing.Steps == 0)
                {
                    Debug.Log("NEW TURN : " + _Timing);
                    IntEventsManager.TriggerEvent("Gameplay_Trun", _Timing.Turns);
                }

                Debug.Log("Step spent. Elapsed steps = " + m_ElapsedSteps);
                CheckVictory();
            }
        }
        return false;
    }

    private void CheckVictory()
    {
        // Victory checks for an exact match, so it fires once, on the step equal to
        // StepsToVictory.
        if (!m_IsGameFinished && m_ElapsedSteps == GameSettings.Instance.StepsToVictory)
        {
            EventsManager.TriggerEvent("Gameplay_Win");
            Debug.Log("C'EST OUI (ça veut dire que t'as gagné, bâtard)");
            m_IsGameFinished = true;
        }
    }

    private void OnDefeat()
    {
        Debug.Log("GAME OVER (t'es trop mauvais...)");
        // A loss stops further steps but leaves the count unchanged.
        m_IsGameFinished = true;
    }

    #endregion Callbacks

    #region Getters & Setters

    public int ElapsedSteps
    {
        get { return m_ElapsedSteps; }
    }

    #endregion Getters & Setters
}
