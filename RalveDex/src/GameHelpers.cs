using UnityEngine;
using RalveDex;
using RalveDex.ItemManager;
using UnityEngine.Events;

/// <summary>
/// Store all methods accessible in static from everywhere.
/// </summary>
public static class GameHelpers
{
    /// <summary>
    /// Return the real distance between the player and this pin.
    /// </summary>
    public static int DistancePlayerPin( Pin _Pin )
    {
        if( _Pin != null )
        {
            // World distance is scaled by the settings multiplier and floored. For example, 2.7
            // units at multiplier 2 gives 5.
            float distance = ( Player.Instance.transform.position - _Pin.transform.position ).magnitude;
            distance *= GameSettings.Instance.PlayerDistanceMultiplier;
            return Mathf.FloorToInt( distance );
        }

        // A null pin, including an unknown ID, reads as distance 0.
        return 0;
    }

    public static int DistancePlayerPin( int _PinID )
    {
        return DistancePlayerPin( PinsManager.Instance.GetPinByID( _PinID ) );
    }

    public static void ApplyAllBonuses( Bonus[] _Bonuses )
    {
        // Each bonus decides for itself whether it applies now or gets queued. A null array throws
        // here.
        int length = _Bonuses.Length;
        for( int j = 0; j < length; ++j ) _Bonuses[ j ].Use();
    }
}
