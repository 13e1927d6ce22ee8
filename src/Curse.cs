using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PAC.PostProcess;
using PAC.Animation;
using PAC.Main;
using PAC.EventSystem;
using PAC.Save;

/// <summary>
/// Causes a serious case of double vision.
/// </summary>
public class Curse : PacBase
{
    // notification delegate
    public delegate void Notification();

    // modifier hook -> to auto update while the effect is active
    public float Modifier { get; set; }

    // flag
    public bool isActive { get; private set; }

    private DoubleVision m_doubleVision;
    private Camera m_sceneCamera;
    
    protected override void DoAwake()
    {
        foreach ( Camera c in Camera.allCameras )
        {
            if ( c.name == "SceneCamera" )
            {
                m_sceneCamera = c;
                break;
            }
        }               
    }

    protected override void DoStart()
    {
        // subscribe events
        EventManager.Instance.Subscribe<GameUnloading>( OnGameUnloading );
    }

    protected override void DoDestroy()
    {
        // unsubscribe events
        EventManager.Instance.Unsubscribe<GameUnloading>( OnGameUnloading );
        Cleanup();
    }
    
    /// <summary>
    /// Stops the routine before destruction so it no longer touches the effect afterwards.
    /// </summary>
    protected virtual void OnGameUnloading( GameUnloading e )
    {
        StopAllCoroutines();
        Destroy( gameObject );
    }
    
    private IEnumerator DoubleVisionRoutine()
    {
        m_doubleVision.Activate();

        float elapsedTime = 0f;
        while ( !m_doubleVision.isDone )
        {
            elapsedTime += Time.deltaTime;
            // Ramps displacement from zero up to Modifier over one second, then holds there.
            // Example: Modifier 2 gives 1 at half a second.
            m_doubleVision.DisplacementModifier = Mathf.Lerp( 0f, Modifier, elapsedTime / 1f );
            m_doubleVision.Update();
            yield return null;
        }        
    }

    private void Cleanup()
    {
        if ( m_doubleVision!= null )
        {
            m_doubleVision.Deactivate();
            m_doubleVision = null;
        }
    }
       
    /// <summary>
    /// Play a double vision effect, with a warping as if the player is underwater, for example.
    /// </summary>
    /// <param name='modifier'> the stronger the effect in terms of the amount of displacement. </param>
    public void Play( float modifier = 1f )
    {
        isActive = true;
        Modifier = modifier;

        // The effect is built once and reused; later calls only change Modifier and restart the
        // ramp.
        if ( m_doubleVision == null )
        {
            m_doubleVision = new DoubleVision( m_sceneCamera, Modifier );
        }
                            
        // Only one ramp runs at a time; replaying restarts it from zero displacement.
        StopAllCoroutines();
        StartCoroutine( DoubleVisionRoutine() );		
    }
		
	public void Stop()
	{
        isActive = false;
        StopAllCoroutines();
        // The coroutine stops before Cleanup so it never updates a deactivated effect.
        Cleanup();
	}
}
