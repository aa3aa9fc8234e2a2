/*
 * Singleton giving access to the Canvas on its own GameObject. The Canvas is cached when the
 * instance initialises.
 */
using UnityEngine;
using RalveDex;

[AddComponentMenu( "Scripts/UI/Planet UI" )]
public class PlanetUI : MonoSingleton<PlanetUI>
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
        // The base initialisation runs before the Canvas is cached.
        base.OnInstanceInit();
        // Cached so GetCanvas can avoid a component lookup on each call.
        m_Canvas = this.GetComponent<Canvas>();
    }


    //-------------------------
    //----- Custom functions -----

    public static Canvas GetCanvas() { return PlanetUI.Instance.m_Canvas != null ? PlanetUI.Instance.m_Canvas : PlanetUI.Instance.GetComponent<Canvas>(); }
}
