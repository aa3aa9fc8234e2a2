/*
 * Main menu actions. Play and Quit wait for a fade delay in coroutines before loading the game
 * scene or quitting, and Awake fixes the window size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using RalveDex;

[AddComponentMenu( "Scripts/UI/Menu" )]
public class UIMenu : MonoBehaviour
{
    [SerializeField] float m_FadeDelay = 1.5f;
    private void Awake()
    {
        // Forces a 460 by 720 windowed resolution when the menu loads.
        Screen.SetResolution( 460, 720, false );
    }
    public void Play() // Called the clicks on play button
    {
        // The delay runs in a coroutine so the menu keeps updating during the fade.
        StartCoroutine( DelayPlay() );
        
    }

    public void PlayClick()
    {
        Click.Play();
    }    

    public void Quit()
    {
        StartCoroutine( DelayQuit() );
    }

    //-------------------------
    //----- Custom functions -----
    IEnumerator DelayPlay()
    {
        yield return new WaitForSeconds( m_FadeDelay );
        // Loads the scene at build index 1.
        SceneManager.LoadScene( 1 );
        // Negate.Play uses that singleton's Instance.
        Negate.Play();
    }

    IEnumerator DelayQuit()
    {
        yield return new WaitForSeconds( m_FadeDelay );
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }
}
