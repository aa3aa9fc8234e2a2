/*
 * Registry of map pins keyed by PinID, built on ManagerSingleton's element list. Add rejects a
 * second pin with an ID already present. Append routes a GameEvent to the pin matching its
 * TargetPin. GetPinByID gives lookup by number, as GameHelpers.DistancePlayerPin uses.
 */
using UnityEngine;
using RalveDex;
using RalveDex.ItemManager;

public class PinsManager : ManagerSingleton<PinsManager, Pin>
{
    //-----------------------
    //----- Inner datas -----


    //------------------------------
    //----- Editor's variables -----


    //-------------------------
    //----- Custom events -----

    protected PinsManager()
    {
    }

    //-------------------------
    //----- Custom functions -----

    public bool Append( GameEvent _Event )
    {
        int length = m_Elements.Count;

        for( int i = 0; i < length; ++i )
        {
            // Only the first pin with a matching ID receives the event, and the pin's own
            // AppendEvent result is passed back.
            if( m_Elements[ i ].PinID == _Event.TargetPin )
                return m_Elements[ i ].AppendEvent( _Event );
        }

        // Reached when no registered pin has that ID; the event is dropped and false is returned.
        Debug.LogWarning( "ERROR from PinsManager.Append() : The given Game Event can't be set on pin n°" + _Event.TargetPin + " because it doesn't exist." ); 

        return false;
    }


    public override void Add( Pin _Element )
    {
        int length = m_Elements.Count;

        for( int i = 0; i < length; ++i )
        {
            // A duplicate ID keeps the pin already registered and skips the new one, so lookups
            // stay unambiguous.
            if( m_Elements[ i ].PinID == _Element.PinID )
            {
                Debug.LogWarning( "ERROR from PinsManager.Add() : Two pins has the same ID (" + m_Elements[ i ].name + " / " + _Element.name + ", ID = " + _Element.PinID + ")." );
                return;
            }
        }

        base.Add( _Element );
    }

    public Pin GetPinByID( int _PinID )
    {
        int length = m_Elements.Count;
        for( int i = 0; i < length; ++i )
        {
            // Linear scan; null is returned when no pin matches, which DistancePlayerPin turns
            // into a distance of 0.
            if( m_Elements[ i ].PinID == _PinID ) return m_Elements[ i ];
        }

        return null;
    }
}
