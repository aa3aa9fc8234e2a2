/*
 * Header bar showing the player's money, temperature and a planet icon chosen by temperature. It
 * redraws on the earn-money and earn-temperature events, and once in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using RalveDex;
using System;

public class UIHeader : MonoBehaviour
{
    //-----------------------
    //----- Inner datas -----

    /// <summary>
    /// Describe a sprite corresponding to planet data.
    /// </summary>
    [Serializable]
    struct PlanetSprite
    {
        /// <summary>
        /// Threshold the player's temperature must exceed for this sprite to show.
        /// </summary>
        public float temperature;
        public Sprite sprite;
    }

    //------------------------------
    //----- Editor's variables -----

    [Header( "References" )]
    [SerializeField] Text m_MoneyText = null;
    [SerializeField] Slider m_TemperatureSlider = null;
    [SerializeField] Image m_PlanetIcon = null;


    [Header( "Resources" )]
    [SerializeField] PlanetSprite[] m_PlanetSprites = new PlanetSprite[ 0 ];


    //-------------------------
    //----- Custom events -----

    private void OnEnable()
    {
        EventsManager.StartListening( "Gameplay_EarnMoney", this.OnEarnMoney );
        EventsManager.StartListening( "Gameplay_EarnTemperature", this.OnEarnTemperature );
    }


    void OnDisable()
    {
        EventsManager.StopListening( "Gameplay_EarnMoney", this.OnEarnMoney );
        EventsManager.StopListening( "Gameplay_EarnTemperature", this.OnEarnTemperature );
    }

    void Start()
    {
        // Fills the header once at start, since both handlers otherwise run only when their events
        // fire.
        this.OnEarnMoney();
        this.OnEarnTemperature();
    }

    void OnEarnMoney()
    {
        // Money is shown with the unit from GameSettings, separated by a space.
        m_MoneyText.text = Player.Instance.Money + " " + GameSettings.Instance.MoneyUnit;
    }

    void OnEarnTemperature()
    {
        m_TemperatureSlider.value = Player.Instance.Temperature;

        // Update the planet icon
        int length = m_PlanetSprites.Length - 1;
        // Scans from the highest entry down and stops at the first threshold below the
        // temperature. With thresholds [-50, 0, 30] and a temperature of 10, entry 2 fails and
        // entry 1 wins.
        for( int i = length; i >= 0; --i )
        {
            // The comparison is strict, so a temperature equal to a threshold falls to the entry
            // below. If no entry matches, the previous icon stays.
            if( Player.Instance.Temperature > m_PlanetSprites[ i ].temperature )
            {
                m_PlanetIcon.sprite = m_PlanetSprites[ i ].sprite;
                break;
            }
        }
    }
}
