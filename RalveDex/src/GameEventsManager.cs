using System.Collections.Generic;
using RalveDex;
using UnityEngine;

[AddComponentMenu("Scripts/Game Events Manager")]
public class GameEventsManager : MonoSingleton<GameEventsManager>
{
    struct GameEventTimer
    {
        /// <summary>
        /// Référence au GameEvent.
        /// </summary>
        public GameEvent gameEvent;
        public int stepsToTrigger;
        public int stepsLeftBeforeUnsolved;

        public GameEventTimer(GameEvent _GameEvent)
        {
            gameEvent = _GameEvent;

            // The timing counts from the step at which the event is added.
            stepsToTrigger = GameLoop.Instance.ElapsedSteps + _GameEvent.Timing.GetStepsTotal();
            stepsLeftBeforeUnsolved = stepsToTrigger + _GameEvent.UnsolvedDelay.GetStepsTotal();
        }
    }

    #region Resources

    /// <summary>
    /// Liste des events de départ.
    /// </summary>
    [Header("Resources")]
    [SerializeField]
    private GameEvent[] m_GameEventsAtStart = new GameEvent[0];

    #endregion Resources

    #region Base Methods

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        // Starting events are added at Awake; events with zero timing go straight to pins.
        int _Count = m_GameEventsAtStart.Length;
        for (int i = 0; i < _Count; i++)
        {
            Add(m_GameEventsAtStart[i]);
        }
    }

    /// <summary>
    /// OnEnable
    /// </summary>
    void OnEnable()
    {
        EventsManager.StartListening("Gameplay_Step", OnStep);
    }

    /// <summary>
    /// OnDisable
    /// </summary>
    void OnDisable()
    {
        EventsManager.StopListening("Gameplay_Step", OnStep);
    }

    #endregion Base Methods

    private List<GameEventTimer> m_GameEvents = new List<GameEventTimer>();

    /// <summary>
    /// Ajoute un event aux pins immédiatement, ou le met en attente jusqu'à son timing.
    /// </summary>
    public bool Add(GameEvent _GameEvent, bool _TriggerInstantly = false)
    {
        // Zero timing is compared by total steps, so any timing that adds up to zero triggers at
        // once.
        if (_TriggerInstantly || _GameEvent.Timing.IsSame(GameTiming.zero))
        {
            Debug.Log("Append event : " + _GameEvent.EventName + " / " + _GameEvent.Timing + " / Total steps = " + _GameEvent.Timing.GetStepsTotal());
            // The result is PinsManager's, so false when no pin takes the event.
            return PinsManager.Instance.Append(_GameEvent);
        }
        else
        {
            m_GameEvents.Add(new GameEventTimer(_GameEvent));
            return true;
        }
    }

    /// <summary>
    /// OnStep
    /// </summary>
    private void OnStep()
    {
        List<int> _IndexesToRemove = new List<int>();
        List<GameEvent> _GameEventsToTrigger = new List<GameEvent>();
        List<GameEvent> _GameEventsToUntrigger = new List<GameEvent>();

        // Timers hold the absolute steps at which they fire, counted from when they were added.
        int _Step = GameLoop.Instance.ElapsedSteps;

        int _Count = m_GameEvents.Count;
        for (int i = 0; i < _Count; i++)
        {
            // An event that triggers keeps its timer until its unsolved step.
            if (m_GameEvents[i].stepsToTrigger == _Step)
            {
                _GameEventsToTrigger.Add(m_GameEvents[i].gameEvent);
            }
            if (m_GameEvents[i].stepsLeftBeforeUnsolved == _Step)
            {
                // Its unsolved bonus applies only if the event still waits on its pin.
                Pin _Pin = PinsManager.Instance.GetPinByID(m_GameEvents[i].gameEvent.TargetPin);
                if (_Pin != null && _Pin.CurrentEvent == m_GameEvents[i].gameEvent)
                    _GameEventsToUntrigger.Add(m_GameEvents[i].gameEvent);
                _IndexesToRemove.Add(i);
            }
        }

        // Pins are changed only after the scan, so the timer list is not modified while being
        // read.
        _Count = _GameEventsToTrigger.Count;
        for (int i = 0; i < _Count; i++)
        {
            Debug.Log("Event to append : " + _GameEventsToTrigger[i].EventName);
            PinsManager.Instance.Append(_GameEventsToTrigger[i]);
        }

        _Count = _GameEventsToUntrigger.Count;
        for (int i = 0; i < _Count; i++)
        {
            Debug.Log("Event to unresolve : " + _GameEventsToUntrigger[i].EventName);
            GameHelpers.ApplyAllBonuses(_GameEventsToUntrigger[i].UnsolvedBonus);
        }

        _Count = _IndexesToRemove.Count - 1;
        // Removal goes from the highest index so the remaining indexes stay valid.
        for (int i = _Count; i >= 0; i--)
        {
            m_GameEvents.RemoveAt(_IndexesToRemove[i]);
        }
    }
}
