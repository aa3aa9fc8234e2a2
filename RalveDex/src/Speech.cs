/*
 * Asset for one line of speech: a speaker avatar and text. Used by UISpeech, GameNotifs entries
 * and GameEvent speech lists.
 */
using UnityEngine;

[CreateAssetMenu( fileName = "Speech", menuName = "Game Asset/Speech", order = 750 )]
public class Speech : ScriptableObject
{
    //------------------------------
    //----- Editor's variables -----

    [SerializeField] Sprite m_Avatar;
    /// <summary>
    /// TextArea gives the inspector a multi-line box for longer speech.
    /// </summary>
    [SerializeField, TextArea] string m_Text = string.Empty;


    //-------------------------
    //----- Custom accessors -----

    public Sprite Avatar { get { return m_Avatar; } }
    public string Text { get { return m_Text; } }

}
