/*
 * UI element for one map pin. It shows or hides the pin icon when the view changes and forwards
 * clicks to the Pin it was given. SetPin must run before ShowPinDetails.
 */
using UnityEngine;
using UnityEngine.UI;
using RalveDex;
using RalveDex.ItemManager;
using UnityEngine.Events;

public class PinUI : MonoBehaviour
{
    //-----------------------
    //----- Inner datas -----


    //------------------------------
    //----- Editor's variables -----

    [Header( "References" )]
    [SerializeField] Image m_PinIcon = null;


    //------------------------------
    //----- Internal variables -----

    Pin m_Pin = null;


    //-------------------------
    //----- Custom events -----

    void OnEnable()
    {
        // Subscribed only while enabled, so a disabled pin UI misses view changes until
        // re-enabled.
        EventsManager<ViewEventsManager, UIViews.UIViewDisplay>.StartListening( "UI_ChangeViewSuccess", this.OnChangeView );

    }

    void OnDisable()
    {
        EventsManager<ViewEventsManager, UIViews.UIViewDisplay>.StopListening( "UI_ChangeViewSuccess", this.OnChangeView );
    }


    //-------------------------
    //----- Custom functions -----

    public void ShowPinDetails()
    {
        // Uses the Pin stored by SetPin; with none set, m_Pin is still null here.
        m_Pin.Clicked();
    }

    void RefreshUI()
    {
    }

    void OnPlayerEndMove()
    {
        RefreshUI();
    }

    void OnChangeView( UIViews.UIViewDisplay _ViewInfos )
    {
        // The icon follows the pins flag of the view that was just shown.
        m_PinIcon.enabled = _ViewInfos.pins;
    }

    public void SetPin( Pin _Pin )
    {
        m_Pin = _Pin;
    }
}
