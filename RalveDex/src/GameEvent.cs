/*
 * Event asset placed on a map pin. It names the event, its country entry and target pin, the
 * dialog to run, and speeches around that dialog. It also holds a delay before the event is left
 * unsolved and the bonuses applied in that case. PinsManager.Append matches TargetPin against pin
 * IDs, and UIPinDetails resolves CountryID through GameResources.
 */
using RalveDex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

[CreateAssetMenu( fileName = "GameEvent", menuName = "Game Asset/Game Event", order = 750 )]
public class GameEvent : ScriptableObject
{
    //------------------------------
    //----- Editor's variables -----

    [Header( "General settings" )]
    [SerializeField] string m_EventName = string.Empty;
    /// <summary>
    /// Index into GameResources' country list, which clamps it to the list bounds; Min keeps
    /// inspector values non-negative.
    /// </summary>
    [SerializeField, Min( 0 )] int m_CountryIndex = 0;
    /// <summary>
    /// Compared with Pin.PinID in PinsManager.Append; a value with no matching pin only logs a
    /// warning.
    /// </summary>
    [SerializeField, Min( 0 )] int m_TargetPin = 0;
    [SerializeField, Tooltip( "Time to appear in game." )] GameTiming m_TriggerTiming = GameTiming.zero;
    [SerializeField] Dialog m_Dialog;

    [Header( "Dialog settings" )]
    [SerializeField] Speech[] m_SpeechesBeforeDialog = new Speech[ 0 ];
    [SerializeField] Speech[] m_SpeechesAfterDialog = new Speech[ 0 ];
    
    [Header( "Unsolved event settings" )]
    [SerializeField, Tooltip( "Time before this event disappear because of not take care of it." )] GameTiming m_UnsolvedDelay = new GameTiming( 1, 0 );
    /// <summary>
    /// Bonuses kept for when the event goes unsolved; empty by default so callers get an array, not
    /// null.
    /// </summary>
    [SerializeField] Bonus[] m_UnsolvedBonus = new Bonus[ 0 ];


    //------------------------------
    //----- Custom accessors -----

    public string EventName { get { return m_EventName; } }
    public int TargetPin { get { return m_TargetPin; } }
    public Dialog Dialog { get { return m_Dialog; } }
    public GameTiming Timing { get { return m_TriggerTiming; } }
    public int CountryID { get { return m_CountryIndex; } }

    public GameTiming UnsolvedDelay { get { return m_UnsolvedDelay; } }
    public Bonus[] UnsolvedBonus { get { return m_UnsolvedBonus; } }

    public Speech[] SpeechesBeforeDialog { get { return m_SpeechesBeforeDialog; } }
    public Speech[] SpeechesAfterDialog { get { return m_SpeechesAfterDialog; } }
}
