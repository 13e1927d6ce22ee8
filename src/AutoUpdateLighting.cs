/*
 * Applies room lighting through LightingManager while this object exists: the chosen effect type
 * if it is not None, otherwise FixedLightingValue. Destroying the object sends the matching
 * reverse call.
 */
using PAC.Main;
using UnityEngine;

public class AutoUpdateLighting : PacBase
{
    public LightingManager.LightingEffectType LightingType;
    public int FixedLightingValue;
	
    protected override void DoStart()
    {
        if ( LightingType != LightingManager.LightingEffectType.None )
        {
            LightingManager.Instance.UpdateRoomLighting( LightingType );
        }
        else
        {
            LightingManager.Instance.UpdateRoomLighting( FixedLightingValue, -1f );
        }
    }
	
    protected override void DoDestroy()
    {
        if ( LightingType != LightingManager.LightingEffectType.None )
        {
            LightingManager.Instance.UpdateRoomLighting( LightingType, true );
        }
        else
        {
            // Sends the negated value, so a FixedLightingValue of 3 is applied at start and -3
            // here.
            LightingManager.Instance.UpdateRoomLighting( -FixedLightingValue, -1f );
        }
    }
}
