/*
 * Bonus that pushes its GameEvent asset into GameEventsManager, so choosing an answer or passing a
 * turn can spawn a new event.
 */
using RalveDex;
using UnityEngine;

[CreateAssetMenu( fileName = "EventBonus", menuName = "Game Asset/Event Bonus", order = 750 )]
public class BonusEvent : Bonus
{
    //------------------------------
    //----- Editor's variables -----

    [Header( "Event Bonus settings" )]
    [SerializeField] GameEvent m_GameEvent;


    //-------------------------
    //----- Custom functions -----

    public override bool ApplyEffect()
    {
        // The second argument is passed as false for every event bonus.
        GameEventsManager.Instance.Add( m_GameEvent, false );

        // True only for a non-repeating bonus, matching the other subclasses.
        return !this.Repeat;
    }
}
