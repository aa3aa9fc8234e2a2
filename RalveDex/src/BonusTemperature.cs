/*
 * Bonus that shifts the player's temperature by a fixed amount, which may be negative to cool the
 * player.
 */
using System;
using RalveDex;
using UnityEngine;

[CreateAssetMenu( fileName = "TemperatureBonus", menuName = "Game Asset/Temperature Bonus", order = 750 )]
public class BonusTemperature : Bonus
{
    //------------------------------
    //----- Editor's variables -----

    [Header( "Temperature Bonus settings" )]
    [SerializeField, Range( -100, 100 )] float m_TemperatureValue = 1;


    //-------------------------
    //----- Custom functions -----

    public override bool ApplyEffect()
    {
        // UIHeader redraws its slider and planet icon on the "Gameplay_EarnTemperature" event.
        Player.Instance.AddTemperature( m_TemperatureValue );

        return !this.Repeat;
    }
}
