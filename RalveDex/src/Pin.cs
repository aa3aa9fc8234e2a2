using System.Collections.Generic;
using UnityEngine;
using RalveDex;

/// <summary>
/// Classe qui gère les pins de la scène.
/// </summary>
public class Pin : MonoBehaviour, ISpeechLauncher
{
    #region References

    /// <summary>
    /// Prefab de l'UI à instancier.
    /// </summary>
    [Header("References")]
    [SerializeField]
    private GameObject m_UIPrefab = null;

    /// <summary>
    /// Prefab contenant le détails du pin.
    /// </summary>
    [SerializeField]
    private GameObject m_DetailsUIPrefab = null;

    /// <summary>
    /// Prefab contenant la boite de dialogue du pin.
    /// </summary>
    [SerializeField]
    private GameObject m_DialogUIPrefab = null;

    /// <summary>
    /// Prefab contenant le speech du pin.
    /// </summary>
    [SerializeField]
    private GameObject m_SpeechUIPrefab = null;

    /// <summary>
    /// Référence à l'UI du pin.
    /// </summary>
    private GameObject m_UI = null;

    /// <summary>
    /// L'identifiant du pin.
    /// Doit être unique dans la scène.
    /// </summary>
    [SerializeField]
    [Min(0)]
    private int m_PinID = 0;

    /// <summary>
    /// Event associé au pin.
    /// </summary>
    private GameEvent m_CurrentEvent = null;

    /// <summary>
    /// L'event a-t-il reçu sa réponse ? Il ne compte alors plus comme en attente sur le pin.
    /// </summary>
    private bool m_IsAnswered = false;

    /// <summary>
    /// Le joueur veut-il affichage un dialogue ?
    /// </summary>
    private bool m_IntentToShowDialog = false;

    /// <summary>
    /// Le joueur veut-il afficher des dialogues d'après dialogues ?
    /// </summary>
    private bool m_IntentToDisplaySpeechesAfterDialog = false;

    /// <summary>
    /// Nombre de speeches restant à afficher.
    /// </summary>
    private int m_SpeechesLeft = 0;

    #endregion References

    #region Settings

    /// <summary>
    /// Nom du pays
    /// </summary>
    [Header("Settings")]
    [SerializeField]
    private string m_CountryName = string.Empty;

    /// <summary>
    /// Layermask à prendre en compte pour les raycasts visant à connaitre si le pin est face ou non à la caméra.
    /// </summary>
    [SerializeField]
    private LayerMask m_CheckFaceCamMask = new LayerMask();

    #endregion Settings

    #region Base Methods

    /// <summary>
    /// OnEnable
    /// </summary>
    void OnEnable()
    {
        // OnEnable and OnDisable keep the pin registered with PinsManager only while active.
        PinsManager.Instance.Add(this);

        EventsManager.StartListening("Gameplay_Step", OnStep);
    }

    /// <summary>
    /// OnDisable
    /// </summary>
    void OnDisable()
    {
        PinsManager.Instance.Remove(this);

        EventsManager.StopListening("Gameplay_Step", OnStep);
    }

    /// <summary>
    /// LateUpdate
    /// </summary>
    void LateUpdate()
    {
        UpdateUI();
    }

    #endregion Base Methods

    #region Implementation

    /// <summary>
    /// Ajoute un élément de gameplay au pin.
    /// </summary>
    /// <param name="_GameEvent">Le GameEvent à inclure dans le pin.</param>
    /// <returns>true si la fonction s'est bien passé, sinon false.</returns>
    public bool AppendEvent(GameEvent _GameEvent)
    {
        if (_GameEvent != null)
        {
            // A pin holds at most one event; a second event is refused until the current one is
            // cleared.
            if (m_CurrentEvent == null)
            {
                m_CurrentEvent = _GameEvent;
                m_IsAnswered = false;
                // Other listeners learn which pin received an event through its ID.
                IntEventsManager.TriggerEvent("Pins_AppendEvent", m_PinID);
                return true;
            }
            else
            {
                Debug.LogWarning("ERROR from Pin.Append() : This Pin (" + m_PinID + ") already has a GameEvent.");
            }
        }
        else
        {
            Debug.LogWarning("ERROR from Pin.Append() : The given GameEvent is null.");
        }

        return false;
    }

	/// <summary>
	/// Fonction appellée lorsque le pin est cliqué.
	/// </summary>
	public void Clicked()
    {
        //mise en place des informations
        GameObject _GO = Instantiate(m_DetailsUIPrefab.gameObject, Vector3.zero, Quaternion.identity);
        // The details UI is parented to the game canvas without keeping world position.
        _GO.transform.SetParent(UIGameView.GetCanvas().transform, false);

        UIPinDetails _DetailsUI = _GO.GetComponent<UIPinDetails>();
        if (_DetailsUI != null)
        {
            _DetailsUI.SetPin(this);
        }

        //change de vue -> doit avoir lieu après l'instantiation, sinon problème
        UIViews.Instance.ChangeView("PinDetails");
    }

    /// <summary>
    /// Affiche le dialogue associé avec le pin.
    /// </summary>
    public void ShowDialog()
    {
        // Speeches before the dialog are shown one by one, and the dialog opens after the last one
        // closes.
        if (m_CurrentEvent.SpeechesBeforeDialog.Length > 0)
        {
            Debug.Log("OK, some speeches to display first... (" + m_CurrentEvent.SpeechesBeforeDialog.Length + ").");
            m_IntentToShowDialog = true;
            m_SpeechesLeft = m_CurrentEvent.SpeechesBeforeDialog.Length;
            ShowNextSpeech(true);
        }
        else
        {
            ForceShowDialog();
        }
        // This is set after the dialog may already be open, but it is only read on answer or
        // speech close.
        m_IntentToDisplaySpeechesAfterDialog = m_CurrentEvent.SpeechesAfterDialog.Length > 0;
    }

    /// <summary>
    /// Fonction appellée lorsqu'un speech est fermé.
    /// </summary>
    public void OnSpeechClosed()
    {
        // Each closed speech counts down; at zero the pending dialog or the end of the event
        // follows.
        m_SpeechesLeft--;
        if (m_SpeechesLeft <= 0)
        {
            if (m_IntentToShowDialog)
            {
                // The dialog opens before the flag is cleared; clearing it afterwards marks the
                // before-speeches as done.
                ForceShowDialog();
                m_IntentToShowDialog = false;
            }
            else if (m_IntentToDisplaySpeechesAfterDialog)
            {
                m_IntentToDisplaySpeechesAfterDialog = false;
                // After the last after-dialog speech, the view returns to normal, one step passes
                // and the event is released.
                UIViews.Instance.ChangeView("Normal");
                GameLoop.Instance.ProcessSteps(1);
                m_CurrentEvent = null;
            }
        }
        else
        {
            // Speeches before the dialog keep running while the dialog is still pending; otherwise
            // the after-dialog list is used.
            ShowNextSpeech(m_IntentToShowDialog);
        }
    }

    /// <summary>
    /// Valide la réponse choisie dans le dialogue du pin.
    /// </summary>
    public void ValidateAnswer(int _Index)
    {
        // Once answered, the event no longer waits on the pin, through the answer's steps and its
        // after-dialog speeches, until it is released.
        m_IsAnswered = true;
        // Only answers 1 and 2 exist; any other index applies no bonus but still ends the dialog.
        switch(_Index)
        {
            case 1:
                Dialog.Answer1.ApplyAllBonuses();
                break;
            case 2:
                Dialog.Answer2.ApplyAllBonuses();
                break;
            default:
                Debug.LogWarning("ERROR from Pin.ValidateAnswer() : The given index is not valid (" + _Index + ").");
                break;
        }

        // With after-dialog speeches, the step and the release of the event wait until the last
        // speech closes.
        if (m_IntentToDisplaySpeechesAfterDialog)
        {
            UIViews.Instance.ChangeView("Normal");
            m_SpeechesLeft = m_CurrentEvent.SpeechesAfterDialog.Length;
            ShowNextSpeech(false);
        }
        else
        {
            // Answering spends one step and frees the pin for a new event.
            GameLoop.Instance.ProcessSteps(1);
            m_CurrentEvent = null;
        }
    }

    /// <summary>
    /// Met à jour la position de l'UI associée au pin.
    /// </summary>
    private void UpdateUI()
    {
        // The pin UI exists only while the pin faces the camera and has an event, and is destroyed
        // otherwise.
        if (CanDisplayUI())
        {
            GameObject _GO = GetUI();
            if (_GO != null)
            {
                // The UI follows the pin in screen coordinates each LateUpdate, after movement.
                _GO.transform.position = Camera.main.WorldToScreenPoint(transform.position);
            }
        }
        else if (m_UI != null)
        {
            Destroy(m_UI.gameObject);
            m_UI = null;
        }
    }

    /// <summary>
    /// Affiche le prochain speech à partir des speeches before ou after.
    /// </summary>
    private void ShowNextSpeech(bool _UseBeforeDialogSpeeches)
    {
        if (_UseBeforeDialogSpeeches)
        {
            if (m_SpeechesLeft > 0 && m_CurrentEvent.SpeechesBeforeDialog.Length > 0)
            {
                // The index counts from the start: with 3 speeches and 3 left it shows index 0,
                // then 1, then 2.
                ForceShowSpeech(m_CurrentEvent.SpeechesBeforeDialog[m_CurrentEvent.SpeechesBeforeDialog.Length - m_SpeechesLeft]);
            }
        }
        else
        {
            if (m_SpeechesLeft > 0 && m_CurrentEvent.SpeechesAfterDialog.Length > 0)
            {
                ForceShowSpeech(m_CurrentEvent.SpeechesAfterDialog[m_CurrentEvent.SpeechesAfterDialog.Length - m_SpeechesLeft]);
            }
        }
    }

    /// <summary>
    /// Affiche immédiatement le dialogue associé avec le pin.
    /// </summary>
    private void ForceShowDialog()
    {
        GameObject _GO = Instantiate(m_DialogUIPrefab.gameObject, Vector3.zero, Quaternion.identity);
        _GO.transform.SetParent(UIGameView.GetCanvas().transform, false);

        UIPinDialog _DialogUI = _GO.GetComponent<UIPinDialog>();
        if (_DialogUI != null)
        {
            _DialogUI.SetPin(this);
        }

        UIViews.Instance.ChangeView("PinDialog");
    }

    /// <summary>
    /// Affiche immédiatement le speech donné.
    /// </summary>
    private void ForceShowSpeech(Speech _Speech)
    {
        GameObject _GO = Instantiate(m_SpeechUIPrefab.gameObject, Vector3.zero, Quaternion.identity);
        _GO.transform.SetParent(UIGameView.GetCanvas().transform, false);

        UISpeech _SpeechUI = _GO.GetComponent<UISpeech>();
        if (_SpeechUI != null)
        {
            _SpeechUI.SetLauncher(this);
            // The speech UI reports back through OnSpeechClosed on this launcher.
            _SpeechUI.SetSpeech(_Speech, true);
        }

        UIViews.Instance.ChangeView("Speech");
    }

    /// <summary>
    /// Peut-on afficher le UI associé?
    /// </summary>
    private bool CanDisplayUI()
    {
        // The cheaper null test comes second, so the raycast runs every frame even for pins with
        // no event.
        return IsFaceCam() && CurrentEvent != null;
    }

    /// <summary>
    /// Le pin est-il visible par la caméra?
    /// </summary>
    private bool IsFaceCam()
    {
        Vector3 _CamPos = Camera.main.transform.position;
        Ray _Ray = new Ray(_CamPos, transform.position - _CamPos);
        RaycastHit _Hit;

        // A pin counts as visible when the first hit on the mask from the camera is a pin; the
        // planet in front hides it.
        if (Physics.Raycast(_Ray, out _Hit, Mathf.Infinity, m_CheckFaceCamMask.value))
        {
            // The hit only needs to be some pin, not necessarily this one.
            return _Hit.collider.GetComponent<Pin>() != null;
        }
        return false;
    }

    /// <summary>
    /// OnStep
    /// </summary>
    private void OnStep()
    {
        
    }

    #endregion Implementation

    #region Getters & Setters

    /// <summary>
    /// Obtient l'UI associée.
    /// </summary>
    /// <returns></returns>
    public GameObject GetUI()
    {
        if (m_UI == null)
        {
            // The UI is created lazily on first request and is parented to the planet UI canvas.
            m_UI = Instantiate(m_UIPrefab.gameObject, Vector3.zero, Quaternion.identity);
            m_UI.transform.SetParent(PlanetUI.GetCanvas().transform, false);
            PinUI _UI = m_UI.GetComponent<PinUI>();
            if (_UI)
            {
                _UI.SetPin(this);
            }
        }
        return m_UI;
    }

    /// <summary>
    /// Obtient le nom du pays.
    /// </summary>
    public string CountryName
    {
        get { return m_CountryName; }
    }

    /// <summary>
    /// Obtient l'ID du pin..
    /// </summary>
    public int PinID
    {
        get { return m_PinID; }
    }

    /// <summary>
    /// Obtient l'event rattaché.
    /// </summary>
    public GameEvent CurrentEvent
    {
        // An answered event no longer counts as the pin's.
        get { return m_IsAnswered ? null : m_CurrentEvent; }
    }

    /// <summary>
    /// Obtient le dialogue associé au pin.
    /// </summary>
    public Dialog Dialog
    {
        // This is null when no event is attached.
        get { return m_CurrentEvent != null ? m_CurrentEvent.Dialog : null; }
    }

    #endregion Getters & Setters
}
