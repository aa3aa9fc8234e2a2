/*
 * Bonus that adds its notification, a speech paired with a trigger timing, to GameNotifs.
 */
using RalveDex;
using UnityEngine;

[CreateAssetMenu( fileName = "NotifBonus", menuName = "Game Asset/Notif Bonus", order = 750 )]
public class BonusNotif : Bonus
{
    //------------------------------
    //----- Editor's variables -----

    [Header( "Notif Bonus settings" )]
    [SerializeField] GameNotifs.NotifInfos m_Notification;


    //-------------------------
    //----- Custom functions -----

    public override bool ApplyEffect()
    {
        // The entry stays in the list until ShowNextSpeech finds its timing equal to the current
        // one, shows it and removes it.
        GameNotifs.Instance.Add( m_Notification );

        return !this.Repeat;
    }
}
