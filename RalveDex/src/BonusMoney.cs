using RalveDex;
using UnityEngine;

[CreateAssetMenu( fileName = "MoneyBonus", menuName = "Game Asset/Money Bonus", order = 750 )]
public class BonusMoney : Bonus
{
    //------------------------------
    //----- Editor's variables -----

    [Header( "Money Bonus settings" )]
    [SerializeField] int m_MoneyValue = 1000;


    //-------------------------
    //----- Custom functions -----

    public override bool ApplyEffect()
    {
        Player.Instance.AddMoney( m_MoneyValue );

        // A repeating bonus returns false, which keeps it alive for its next cycle.
        return !this.Repeat;
    }

    /// <summary>
    /// Blocks any choice that would take money below zero. With money 500, a value of -600 is
    /// refused and -500 is allowed.
    /// </summary>
    public override bool CanHappen()
    {
        // We assume the player will have enough money to wont be in the negative
        int money = Player.Instance.Money + m_MoneyValue;
        return money >= 0;
    }
}
