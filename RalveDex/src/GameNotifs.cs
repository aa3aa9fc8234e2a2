using System;
using System.Collections.Generic;
using UnityEngine;
using RalveDex;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// Singleton containing all speechs to display.
/// </summary>
public class GameNotifs : MonoSingleton<GameNotifs>, ISpeechLauncher
{
    //-----------------------
    //----- Inner datas -----

    /// <summary>
    /// Describe a speech to trigger with a timing.
    /// </summary>
    [Serializable]
    public struct NotifInfos
    {
        public GameTiming timingToTrigger;
        public Speech speech;

        public NotifInfos( GameTiming _Timing, Speech _Speech )
        {
            timingToTrigger = _Timing;
            speech = _Speech;
        }
    }

    //------------------------------
    //----- Editor's variables -----

    [SerializeField] GameObject m_SpeechUIPrefab = null;
    [SerializeField] List<NotifInfos> m_Notifications = new List<NotifInfos>();


    //-------------------------
    //----- Custom events -----

    void OnEnable()
    {
        // Every gameplay step re-checks the pending list, so a speech queued for the new timing
        // shows right away.
        EventsManager.StartListening( "Gameplay_Step", this.OnStep );
    }

    /// <summary>
    /// Start runs after OnEnable, so the step listener is already registered when the first check
    /// happens.
    /// </summary>
    void Start()
    {
        // First check at the start
        ShowNextSpeech();
    }


    void OnDisable()
    {
        EventsManager.StopListening( "Gameplay_Step", this.OnStep );
    }

    /// <summary>
    /// Called by UISpeech after it has already run its own view back step, then forces the normal
    /// view.
    /// </summary>
    public void OnSpeechClosed()
    {
        // Return to the previous view
        UIViews.Instance.ChangeView( "Normal" );

        // Check manually if we need to show a new speech ( we assume the player is still at the same planet )
        ShowNextSpeech();
    }


    //-------------------------
    //----- Custom functions -----

    /// <summary>
    /// Add a dialog with a timing to trigger.
    /// </summary>
    public void Add( Speech _Speech, GameTiming _Timing )
    {
        m_Notifications.Add( new NotifInfos( _Timing, _Speech ) );
    }

    public void Add( NotifInfos _Infos )
    {
        m_Notifications.Add( _Infos );
    }

    void OnStep()
    {
        ShowNextSpeech();
    }

    /// <summary>
    /// Shows at most one speech per call: the first entry whose timing equals the current one,
    /// which is then removed from the list.
    /// </summary>
    void ShowNextSpeech()
    {
        // First get the current game timing
        GameTiming timing = GameSettings.Instance.GetGameTimingAt( GameLoop.Instance.ElapsedSteps );

        int notifsCount = m_Notifications.Count;
        int idx_toRemove = -1;
        // The count is cached because the list is only changed after the loop, never inside it.
        for( int i = 0; i < notifsCount; ++i )
        {
            var notif = m_Notifications[ i ];
            // If it corresponds to the current timing
            if( notif.timingToTrigger.IsSame( timing ) )
            {
                // Create a speech
                var go = Instantiate( m_SpeechUIPrefab.gameObject, Vector3.zero, Quaternion.identity );
                // False keeps the prefab's local layout instead of keeping its world position
                // under the canvas.
                go.transform.SetParent( UIGameView.GetCanvas().transform, false );

                // Set the event data
                var ui = go.GetComponent<UISpeech>();
                if( ui != null )
                {
                    ui.SetLauncher( this );
                    ui.SetSpeech( m_Notifications[ i ].speech );
                }

                UIViews.Instance.ChangeView( "Speech" );

                // Removal is deferred to after the break so the loop index stays valid.
                idx_toRemove = i;
                break;
            }
        }

        // Don't forget to remove form the list
        if( idx_toRemove != -1 ) m_Notifications.RemoveAt( idx_toRemove );
    }
}
