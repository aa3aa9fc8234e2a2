/*
 * Panel for one speech bubble. It switches to the speech view when enabled and shows a Speech
 * asset's text and avatar. On close it can go back a view and tells its launcher, so the launcher
 * can chain further speeches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RalveDex;

[AddComponentMenu( "Scripts/UI/Speech" )]
public class UISpeech : MonoBehaviour
{
    //------------------------------
    //----- Editor's variables -----

    [Header( "References" )]
    [SerializeField] Text m_Speech = null;
    [SerializeField] Image m_Avatar = null;


    //------------------------------
    //----- Internal variables -----

    ISpeechLauncher m_Launcher = null;
    /// <summary>
    /// Defaults to going back a view on close; SetSpeech resets it every time.
    /// </summary>
    bool m_BackAtClose = true;


    //------------------------------
    //----- Unity functions -----

    void OnEnable()
    {
        // Runs on every enable, so re-enabling the panel re-enters the speech view.
        UIViews.Instance.ChangeView( "Speech" );
    }


    //-------------------------
    //----- Custom functions -----


    public void CloseSpeech()
    {
        Click.Play();

        // Back runs before the launcher is told. A launcher such as GameNotifs that changes the
        // view in OnSpeechClosed therefore has the final say.
        if( m_BackAtClose ) UIViews.Instance.Back();

        // Speeches created without a launcher just close.
        if( m_Launcher != null )
            m_Launcher.OnSpeechClosed();

        Destroy( gameObject );
    }

    //------------------------------
    //----- Custom accessors -----

    public string Speech { get { return m_Speech.text; } set { m_Speech.text = value; } }

    public Sprite Avatar { get { return m_Avatar.sprite; } set { m_Avatar.sprite = value;} }

    public bool BackAtClose { get { return m_BackAtClose; } set { m_BackAtClose = value; } }

    //------------------------------
    //----- Public functions -----

    public void SetSpeech( Speech _Speech, bool _BackAtClose = true )
    {
        // Both text and avatar come from the asset; a null Speech is not handled here.
        m_Speech.text = _Speech.Text;
        m_Avatar.sprite = _Speech.Avatar;
        m_BackAtClose = _BackAtClose;
    }

    public void SetLauncher( ISpeechLauncher _Launcher ) { m_Launcher = _Launcher; }
}
