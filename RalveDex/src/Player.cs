using System;
using UnityEngine;
using RalveDex;

/// <summary>
/// Classe de gestion du player.
/// </summary>
[AddComponentMenu("Scripts/Gameplay/Player")]
public class Player : MonoSingleton<Player>
{
    #region References

    private PlayerMovement m_Movement = null;

    #endregion References

    #region Constants

    public const float c_MinTemperature = 0.0f;
    public const float c_MaxTemperature = 100.0f;

    #endregion Constants

    #region Setting

    [SerializeField]
    private bool m_UseMaxMoney = false;

    /// <summary>
    /// La température actuelle.
    /// </summary>
    [Header("Temperature Settings")]
    [SerializeField]
    [Range(c_MinTemperature, c_MaxTemperature)]
    private float m_Temperature = 0;

    /// <summary>
    /// L'argent du joueur.
    /// </summary>
    [Header("Money Settings")]
    [SerializeField]
    private int m_Money = 10000;

    /// <summary>
    /// L'argent max du joueur.
    /// </summary>
    [SerializeField]
    [IfChecked("m_UseMaxMoney", true)]
    private int m_MaxMoney = 100000;
    #endregion Settings

    #region Base Methods

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        m_Movement = GetComponent<PlayerMovement>();
    }

    #endregion Base Methods

    #region Implementation

    /// <summary>
    /// Ajoute de l'argent ou en retire
    /// </summary>
    public void AddMoney(int _Amount)
    {
        // Money is clamped to zero below, and to m_MaxMoney above only when the cap is enabled.
        m_Money += _Amount;
        if (m_Money < 0)
        {
            m_Money = 0;
        }
        else if (m_UseMaxMoney)
        {
            if (m_Money > m_MaxMoney)
            {
                m_Money = m_MaxMoney;
            }
        }

        // This is triggered on every change, even when the value was clamped.
        EventsManager.TriggerEvent("Gameplay_EarnMoney");
    }

    /// <summary>
    /// Ajoute de la température ou en retire.
    /// </summary>
    public void AddTemperature(float _Amount)
    {
        // Temperature is clamped to c_MinTemperature..c_MaxTemperature.
        m_Temperature += _Amount;

        if (m_Temperature < c_MinTemperature)
        {
            m_Temperature = c_MinTemperature;
        }
        else if (m_Temperature >= c_MaxTemperature)
        {
            m_Temperature = c_MaxTemperature;
            EventsManager.TriggerEvent("Gameplay_Lose");
        }

        // Listeners are told after the lose event, so they see the clamped value.
        EventsManager.TriggerEvent("Gameplay_EarnTemperature");
    }

    /// <summary>
    /// Déplace le joueur vers le pin donné.
    /// </summary>
    public bool MoveToPin(Pin _Pin)
    {
        if (CanMove(_Pin))
        {
            // The result is whatever PlayerMovement reports.
            return m_Movement.MoveToPin(_Pin);
        }
        return false;
    }

    /// <summary>
    /// Peut-on se déplacer ?
    /// </summary>
    private bool CanMove(Pin _Pin)
    {
        return true;
    }

    #endregion Implementation

    #region Getters & Setters

    public int Money { get { return m_Money; } }

    public int MaxMoney { get { return m_MaxMoney; } }

    public float Temperature { get { return m_Temperature; } }

    #endregion Getters & Setters
}
