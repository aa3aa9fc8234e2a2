/*
 * Global settings singleton that splits play time into turns of set step counts. It converts
 * between a flat step count and a turn-plus-step timing. On each "Gameplay_Trun" event it applies
 * the bonuses configured for that turn. It also holds the distance multiplier, unit labels and
 * victory timing used by the UI and helpers.
 */
using System;
using UnityEngine;
using RalveDex;
using RalveDex.ItemManager;
using UnityEngine.Events;

public class GameSettings : MonoSingleton<GameSettings>
{
    //-----------------------
    //----- Inner datas -----

    /// <summary>
    /// Describe turn datas.
    /// </summary>
    [Serializable]
    struct TurnInfos
    {
        /// <summary>
        /// Number of steps this turn lasts; GetGameTimingAt and CountStepsToTurn sum these in
        /// order.
        /// </summary>
        public int steps;
        /// <summary>
        /// Applied through GameHelpers.ApplyAllBonuses when the turn event carries this entry's
        /// index.
        /// </summary>
        public Bonus[] bonus;
    }

    //------------------------------
    //----- Editor's variables -----

    [Header( "General settings" )]
    [SerializeField] TurnInfos[] m_TurnsInfos = new TurnInfos[ 0 ];
    /// <summary>
    /// GameHelpers.DistancePlayerPin multiplies world distance by this before flooring it to an
    /// int.
    /// </summary>
    [SerializeField] float m_PlayerDistanceMultiplier = 2;
    [SerializeField] string m_DistanceUnit = "h";
    [SerializeField] string m_MoneyUnit = "$";
    [SerializeField] string m_TemperatureUnit = "°C";


    [Header( "Victory conditions settings" )]
    [SerializeField] GameTiming m_VictoryTiming = new GameTiming( 30, 0 );


    //-------------------------
    //----- Custom events -----

    private void OnEnable()
    {
        // Listens for an int-carrying event; the int is treated as a turn index.
        EventsManager<IntEventsManager, int>.StartListening( "Gameplay_Trun", this.OnTurn );
    }

    void OnDisable()
    {
        EventsManager<IntEventsManager, int>.StopListening( "Gameplay_Trun", this.OnTurn );
    }

    void OnTurn( int _Turn )
    {
        int count = m_TurnsInfos.Length;
        // Out-of-range turn indices are ignored, so turns past the table grant nothing.
        if( _Turn >= 0 && _Turn < count ) GameHelpers.ApplyAllBonuses( m_TurnsInfos[ _Turn ].bonus );
    }


    //-------------------------
    //----- Custom functions -----

    public int CountStepsToTurn( int _TurnIndex )
    {
        int length = m_TurnsInfos.Length;
        // The index is clamped to the table. Steps are summed for turns before it, excluding the
        // turn itself. With steps [10,20,30], turn 2 gives 30, turn 9 clamps to 2 and also gives
        // 30, and an empty table gives 0.
        if( _TurnIndex < 0 ) _TurnIndex = 0;
        else if( _TurnIndex >= length ) _TurnIndex = length - 1;

        int steps = 0;
        for( int i = 0; i < _TurnIndex; ++i ) steps += m_TurnsInfos[ i ].steps;

        return steps;
    }

    /// <summary>
    /// Return the game timing corresponding to the given steps.
    /// </summary>
    public GameTiming GetGameTimingAt( int _Steps )
    {
        int length = m_TurnsInfos.Length;

        for( int i = 0; i < length; ++i )
        {
            // Steps are consumed turn by turn until the rest fit inside a turn. With [10,20,30]
            // and 25 steps, turn 0 leaves 15, which fits turn 1, giving GameTiming( 1, 15 ).
            if( _Steps < m_TurnsInfos[ i ].steps )
                return new GameTiming( i, _Steps );

            _Steps -= m_TurnsInfos[ i ].steps;
        }

        // Step counts at or beyond the sum of all turns, or an empty table, fall back to
        // GameTiming.zero.
        return GameTiming.zero;
    }


    //------------------------------
    //----- Custom accessors -----

    public float PlayerDistanceMultiplier { get { return m_PlayerDistanceMultiplier; } }

    public string DistanceUnit { get { return m_DistanceUnit; } }

    public string MoneyUnit { get { return m_MoneyUnit; } }

    public string TemperatureUnit { get { return m_TemperatureUnit; } }

    /// <summary>
    /// Victory timing flattened to a step count on each read.
    /// </summary>
    public int StepsToVictory { get { return m_VictoryTiming.GetStepsTotal(); } }
}
