/*
 * Panel showing a pin's dialog with its two answers. Each answer button is enabled only when all
 * of that answer's bonuses can happen. Choosing one passes its ID to the Pin, returns to the
 * normal view and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RalveDex;
using System;

public class UIPinDialog : MonoBehaviour
{
    [Serializable]
    struct AnswerUI
    {
        public Text text;
        public Button button;
    }

    //-----------------------
    //----- Inner datas -----


    //------------------------------
    //----- Editor's variables -----

    [Header( "References" )]
    [SerializeField] Image m_Avatar = null;
    [SerializeField] Text m_Dialog = null;
    /// <summary>
    /// Two fixed slots that mirror Dialog.Answer1 and Answer2.
    /// </summary>
    [SerializeField] AnswerUI m_Answer1, m_Answer2;

    //------------------------------
    //----- Internal variables -----

    Pin m_Pin = null;


    //-------------------------
    //----- Custom functions -----

    public void ValidateAnswer1()
    {
        // Answer IDs are 1-based: 1 for the first answer, 2 for the second.
        ValidateAnswer( 1 );
    }

    public void ValidateAnswer2()
    {
        ValidateAnswer( 2 );
    }


    void RefreshUI()
    {
        m_Avatar.sprite = m_Pin.Dialog.Avatar;
        m_Dialog.text = m_Pin.Dialog.Text;

        m_Answer1.text.text = m_Pin.Dialog.Answer1.Text;
        // The button is disabled when any bonus on the answer reports it cannot happen, for
        // example money that would go negative.
        m_Answer1.button.interactable = m_Pin.Dialog.Answer1.IsAvailable();
        m_Answer2.text.text = m_Pin.Dialog.Answer2.Text;
        m_Answer2.button.interactable = m_Pin.Dialog.Answer2.IsAvailable();
    }

    void ValidateAnswer( int _AnswerID )
    {
        // The pin handles the chosen answer before the view changes and the panel is destroyed.
        m_Pin.ValidateAnswer( _AnswerID );

        Click.Play();
        UIViews.Instance.ChangeView( "Normal" );

        Destroy( gameObject );
    }


    public void SetPin( Pin _Pin )
    {
        m_Pin = _Pin;
        RefreshUI();
    }
}
