/*
 * Bonus that advances the game clock by the total number of steps held in its timing.
 */
using RalveDex;
using UnityEngine;

[CreateAssetMenu( fileName = "StepsBonus", menuName = "Game Asset/Steps Bonus", order = 750 )]
public class BonusSteps : Bonus
{
    //------------------------------
    //----- Editor's variables -----

    [Header( "Steps Bonus settings" )]
    [SerializeField] GameTiming m_GameTiming;


    //-------------------------
    //----- Custom functions -----

    public override bool ApplyEffect()
    {
        // The timing is flattened to a step count with GetStepsTotal before GameLoop processes
        // that many steps.
        GameLoop.Instance.ProcessSteps( m_GameTiming.GetStepsTotal() );

        return !this.Repeat;
    }
}
