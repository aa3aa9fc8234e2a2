/*
 * Panel describing one pin's current event: its name plus the country name and icon from
 * GameResources. The player can travel to the pin or close the panel. Either choice plays sounds
 * and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RalveDex;

[AddComponentMenu( "Scripts/UI/Pin Details" )]
public class UIPinDetails : MonoBehaviour
{
    //------------------------------
    //----- Editor's variables -----

    [Header( "References" )]
    [SerializeField] Text m_Title = null;
    [SerializeField] Text m_CountryName = null;
    [SerializeField] Image m_CountryIcon = null;


    //------------------------------
    //----- Internal variables -----

    Pin m_Pin = null;


    //-------------------------
    //----- Custom functions -----

    public void MoveToPin()
    {
        // The panel is destroyed right after starting the move, so it is not reused.
        Player.Instance.MoveToPin( m_Pin );

        Click.Play();
        Owii.Play();

        Destroy( gameObject );
    }

    public void Close()
    {
        // Returns to the normal view before the panel disappears.
        UIViews.Instance.ChangeView( "Normal" );

        Negate.Play();

        Destroy( this.gameObject );
    }


    void RefreshUI()
    {
        m_Title.text = m_Pin.CurrentEvent.EventName;
        // The country lookup clamps the index, and yields an empty struct (null icon and name)
        // when no countries are configured.
        var countryDatas = GameResources.Instance.GetGameEventCountry( m_Pin.CurrentEvent.CountryID );
        m_CountryIcon.sprite = countryDatas.countryIcon;
        m_CountryName.text = countryDatas.countryName;
    }

    public void SetPin( Pin _Pin )
    {
        m_Pin = _Pin;
        // The labels are filled as soon as a pin is set, so SetPin must run before the panel is
        // seen.
        RefreshUI();
    }
}
