/*
 * Base asset for an effect granted by dialog answers, turns or events. Use applies a plain bonus
 * at once and queues a delayed or repeating one with DelayedBonusManager. CanHappen lets a dialog
 * disable choices whose effects cannot take place.
 */
using RalveDex;
using UnityEngine;

public abstract class Bonus : ScriptableObject
{
    //------------------------------
    //----- Editor's variables -----

    [Header( "Delay settings" )]
    [SerializeField, Tooltip( "If true, this bonus effect will be applied after a defined timing." )] bool m_Delayed = false;
    /// <summary>
    /// Read through DelayTiming by whatever schedules queued bonuses; it only matters when
    /// m_Delayed is on.
    /// </summary>
    [SerializeField] GameTiming m_DelayTiming = GameTiming.zero;

    [Header( "Repeat settings" )]
    [SerializeField, Tooltip( "If true, this bonus effect will be re-used after a defined timing, then that timing will be reset." )] bool m_Repeat = false;
    [SerializeField] GameTiming m_RepeatTiming = GameTiming.zero;

    [Header( "Duration settings" )]
    [SerializeField, IfChecked( "m_Repeat", true )] bool m_Permanent = true;
    [SerializeField] GameTiming m_Duration = GameTiming.zero;


    //-------------------------
    //----- Custom functions -----

    public virtual bool Use()
    {
        // With neither flag set, the effect runs now and Use passes back its result, which every
        // subclass here makes true when Repeat is off.
        if( !Delayed && !Repeat )
        {
            return this.ApplyEffect();
        }

        // Delayed or repeating bonuses are queued with the Delayed flag instead; nothing is
        // applied yet, so the call reports false.
        DelayedBonusManager.Instance.Add( this, Delayed );
        return false;
    }

    /// <summary>
    /// Return tue if the player can receive that bonus. Will be used to check for available dialog choice.
    /// </summary>
    public virtual bool CanHappen()
    {
        return true;
    }

    /// <summary>
    /// Subclasses perform their effect here and, as shown, return !Repeat.
    /// </summary>
    public abstract bool ApplyEffect();

    public bool Repeat { get { return m_Repeat; } }
    public GameTiming RepeatTiming { get { return m_RepeatTiming; } }

    public bool Delayed { get { return m_Delayed; } }

    public GameTiming DelayTiming { get { return m_DelayTiming; } }

    public bool Permanent { get { return m_Permanent; } }
    public GameTiming Duration { get { return m_Duration; } }
}
