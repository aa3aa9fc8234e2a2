using System;
using UnityEngine;
using RalveDex;
using RalveDex.ItemManager;
using UnityEngine.UI;

/// <summary>
/// Singleton containing all prefabs of this game.
/// </summary>
[AddComponentMenu( "Scripts/Globals/Game Resources" )]
public class GameResources : MonoSingleton<GameResources>
{
    //-----------------------
    //----- Inner datas -----

    /// <summary>
    /// Describe details for a country.
    /// </summary>
    [Serializable]
    public struct GameEventCountry
    {
        public Sprite countryIcon;
        public string countryName;
    }

    //------------------------------
    //----- Editor's variables -----

    [Header( "Game Event Type resources" )]
    [SerializeField] GameEventCountry[] m_GameEventCountries = new GameEventCountry[ 0 ];


    //-------------------------
    //----- Custom functions -----

    /// <summary>
    /// Return the structure associated to the given country index.
    /// </summary>
    public GameEventCountry GetGameEventCountry( int _CountryIdx )
    {
        // An index below zero maps to the first country and one past the end maps to the last, for
        // example index 7 with 3 countries gives country 2.
        int length = m_GameEventCountries.Length;
        if( length > 0 )
        {
            if( _CountryIdx < 0 ) _CountryIdx = 0;
            if( _CountryIdx >= length ) _CountryIdx = length - 1;

            return m_GameEventCountries[ _CountryIdx ];
        }

        // With no countries configured this returns a default struct with a null icon and a null
        // name.
        return new GameEventCountry();
    }
}
