/*
 * Singleton exposing the game view's Canvas, which GameNotifs uses as parent for new speech
 * panels.
 */
using UnityEngine;
using RalveDex;

public class UIGameView : MonoSingleton<UIGameView>
{
    //-----------------------
    //----- Inner datas -----


    //------------------------------
    //----- Editor's variables -----


    //------------------------------
    //----- Internal variables -----

    Canvas m_Canvas;


    //-------------------------
    //----- Unity functions -----

    protected override void OnInstanceInit()
    {
        // The Canvas is cached on initialisation.
        m_Canvas = this.GetComponent<Canvas>();
    }


    //-------------------------
    //----- Custom functions -----

    public static Canvas GetCanvas() { return UIGameView.Instance.m_Canvas != null ? UIGameView.Instance.m_Canvas : UIGameView.Instance.GetComponent<Canvas>(); }
}
