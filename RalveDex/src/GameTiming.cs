/*
 * Holds a game duration as turns plus steps, kept non-negative through the property setters.
 * GameSettings turns it into a flat step count, so timings can be compared or counted down.
 */
using UnityEngine;
using RalveDex;

/// <summary>
/// Structure permetant de sauvegarder un elapsed timing de jeu.
/// </summary>
[System.Serializable]
public struct GameTiming
{
    [SerializeField]
    [Min(0)]
    private int m_Turns;
    [SerializeField]
    [Min(0)]
    private int m_Steps;

    public int Turns
    {
        get { return m_Turns; }
        set
        {
            m_Turns = Mathf.Clamp(value, 0, int.MaxValue);
        }
    }

    public int Steps
    {
        get { return m_Steps; }
        set
        {
            m_Steps = Mathf.Clamp(value, 0, int.MaxValue);
        }
    }

    /// <summary>
    /// The constructor writes the fields directly, without the setters' clamping.
    /// </summary>
    public GameTiming(int _Turns, int _Steps)
    {
        m_Turns = _Turns;
        m_Steps = _Steps;
    }

    public void Add(int _Turns, int _Steps)
    {
        Turns = m_Turns + _Turns;
        Steps = m_Steps + _Steps;
    }

    /// <summary>
    /// Two timings match when they cover the same number of steps, even with different splits
    /// between turns and steps.
    /// </summary>
    public bool IsSame(GameTiming _Other)
    {
        return GetStepsTotal() == _Other.GetStepsTotal();
    }

    public int GetStepsTotal()
    {
        return m_Steps + GameSettings.Instance.CountStepsToTurn(m_Turns);
    }

    public override string ToString()
    {
        return "GameTiming(" + m_Turns + ", " + m_Steps + ")";
    }

    public static readonly GameTiming zero = new GameTiming(0, 0);
}
