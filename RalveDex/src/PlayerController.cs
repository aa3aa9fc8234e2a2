using UnityEngine;
using RalveDex;

/// <summary>
/// Classe de gestion des controles du joueur.
/// Classe mère de tous les gestionnaires de la scène.
/// </summary>
[AddComponentMenu("Scripts/Player/Player Controller")]
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Référence de l'AudioSource du sons de la terre.
    /// </summary>
    private AudioSource m_EarthSound = null;

    /// <summary>
    /// Position du dernier point touché sur la terre.
    /// </summary>
    private Vector3 m_LastTouchPosition = Vector3.zero;

    /// <summary>
    /// Calque des pins de la scène.
    /// </summary>
    [SerializeField]
    private LayerMask m_PinClickMask;

    /// <summary>
    /// Le joueur a-t-il le droit de cliquer sur les pins ?
    /// </summary>
    private bool m_AllowPinClick = true;

    /// <summary>
    /// Le joueur a-t-il le droit de faire tourner la planète ?
    /// </summary>
    private bool m_AllowRotatePlanet = true;

    /// <summary>
    /// Durée depuis laquelle le joueur maintient la pression.
    /// </summary>
    private float m_HoldTouchTimer = 0.0f;

    /// <summary>
    /// Le joueur maintient-il la pression ?
    /// </summary>
    private bool m_IsHoldingTouch = false;

    /// <summary>
    /// Le son de la terre a-t-il déjà été joué pendant ce déplacement ?
    /// </summary>
    private bool m_PlayedSound = false;

    #region Settings

    /// <summary>
    /// Temps maximal entre la pression de la souris et son relachement pour que l'input soit considéré comme un "Tap".
    /// </summary>
    [Header("Mouse/Touch settings")]
    [Tooltip("If the user hold touch for more time than this value, the gesture is considered as a drag, not a touch.")]
    [SerializeField]
    private float m_MaxDelayForTap = 0.08f;

    #endregion Settings

    #region Base Methods

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        m_EarthSound = GetComponent<AudioSource>();
    }

	/// <summary>
	/// Update
	/// </summary>
    void Update()
    {
        CheckControls(Time.deltaTime);
    }

	/// <summary>
	/// OnEnable
	/// </summary>
    void OnEnable()
    {
        ViewEventsManager.StartListening("UI_ChangeViewSuccess", OnChangeView);
    }

	/// <summary>
	/// OnDisable
	/// </summary>
    void OnDisable()
    {
        ViewEventsManager.StopListening("UI_ChangeViewSuccess", OnChangeView);
    }
    #endregion Base Methods

    #region Controls

    /// <summary>
    /// Gère tous les controls de la scène.
    /// </summary>
    private void CheckControls(float _DeltaTime)
    {
        //Controls using the mouse
        if (Input.GetMouseButtonDown(0))
        {
            // The hold timer restarts on every press, so tap and drag are judged per gesture.
            m_IsHoldingTouch = true;
            m_HoldTouchTimer = 0.0f;
            // The drag delta is measured from here, so the first drag frame rotates by the
            // movement since the press.
            m_LastTouchPosition = Input.mousePosition;
        }

        // Release is handled before the held-button branch, so a press and release in the same
        // frame still count as a tap.
        if (Input.GetMouseButtonUp(0))
        {
            m_IsHoldingTouch = false;
            // Resetting here lets the earth sound play again on the next drag.
            m_PlayedSound = false;
            m_EarthSound.Stop();
            // A tap is a press released within m_MaxDelayForTap seconds, 0.08 by default; anything
            // longer counted as a drag.
            if (m_HoldTouchTimer <= m_MaxDelayForTap)
            {
                CheckClickControls(_DeltaTime);
            }
        }

        // m_IsHoldingTouch filters out a button already down before this component saw the press.
        if (Input.GetMouseButton(0) && m_IsHoldingTouch)
        {
            m_HoldTouchTimer += _DeltaTime;
            // Rotation starts only once the hold passes the tap delay, so a quick tap never turns
            // the planet.
            if (m_HoldTouchTimer > m_MaxDelayForTap)
            {
                CheckDragControls(_DeltaTime);
            }
        }
    }

    /// <summary>
    /// Gère tous les controls de type "Click" (ou "Tap", sur mobile).
    /// </summary>
    private void CheckClickControls(float _DeltaTime)
    {
        if (m_AllowPinClick)
        {
            // The pin under the mouse opens its details when it holds an event, as its marker's button
            // does.
            Pin _Pin = Controller.GetPointedElement<Pin>(Input.mousePosition, Mathf.Infinity, m_PinClickMask.value);
            if (_Pin != null && _Pin.CurrentEvent != null)
            {
                _Pin.Clicked();
            }
        }
    }

    /// <summary>
    /// Gère tous les controles de type "Drag and drop" (ou "Swipe", sur mobile).
    /// </summary>
    private void CheckDragControls(float _DeltaTime)
    {
        if (m_AllowRotatePlanet)
        {
            // The delta is old position minus new, so the planet turns against the direction of
            // the mouse motion.
            Planet.Instance.RotatePlanet(m_LastTouchPosition - Input.mousePosition, _DeltaTime);
            // Storing the current position makes each frame rotate only by that frame's movement.
            m_LastTouchPosition = Input.mousePosition;

            // The sound plays once per drag, not every frame.
            if (!m_PlayedSound)
            {
                m_PlayedSound = true;
                m_EarthSound.Stop();
                m_EarthSound.Play();
            }
        }
    }

    #endregion Controls

    #region Callbacks

    private void OnChangeView(UIViews.UIViewDisplay _ViewInfos)
    {
        // Each view decides whether pins can be clicked and the planet rotated.
        m_AllowPinClick = _ViewInfos.clickOnPins;
        m_AllowRotatePlanet = _ViewInfos.rotatePlanet;
    }

    #endregion Callbacks
}
