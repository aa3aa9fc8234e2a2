/*
 * Dialog asset: a speaker avatar, title, body text and two answers. Each answer holds the bonuses
 * it grants. UIPinDialog uses IsAvailable to enable an answer's button and calls ApplyAllBonuses
 * when the answer is picked.
 */
using System;
using RalveDex;
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu( fileName = "Dialog", menuName = "Game Asset/Dialog", order = 750 )]
public class Dialog : ScriptableObject
{
    //------------------------------
    //----- Editor's variables -----

    [SerializeField] Sprite m_Avatar;
    [SerializeField] string m_Title = string.Empty;
    [SerializeField, TextArea] string m_Text = string.Empty;
    /// <summary>
    /// Exactly two answers; UIPinDialog maps them to answer IDs 1 and 2.
    /// </summary>
    [SerializeField] DialogAnswer m_Answer1, m_Answer2;

    //-------------------------
    //----- Custom functions -----


    public string Title { get { return m_Title; } }
    public string Text { get { return m_Text; } }
    public Sprite Avatar { get { return m_Avatar; } }
    public DialogAnswer Answer1 { get { return m_Answer1; } }
    public DialogAnswer Answer2 { get { return m_Answer2; } }
}


[Serializable]
public struct DialogAnswer
{
    [SerializeField, TextArea] string m_Text;
    [SerializeField] Bonus[] m_Bonus;


    /// <summary>
    /// Calls Use on each bonus in array order through GameHelpers.
    /// </summary>
    public void ApplyAllBonuses()
    {
        GameHelpers.ApplyAllBonuses( m_Bonus );
    }

    /// <summary>
    /// An answer is available only when every bonus agrees; an empty array yields true, and the
    /// first refusal stops the scan.
    /// </summary>
    public bool IsAvailable()
    {
        int length = m_Bonus.Length;
        for( int i = 0; i < length; ++i ) if( !m_Bonus[ i ].CanHappen() ) return false;

        return true;
    }


    public string Text { get { return m_Text; } }
    /// <summary>
    /// A null array is returned as a new empty array, so callers can loop without a null check.
    /// </summary>
    public Bonus[] Bonus { get { return m_Bonus != null ? m_Bonus : new Bonus[ 0 ]; } }
}
