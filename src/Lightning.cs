using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PAC.PostProcess;
using PAC.Main;

/// <summary>
/// A set of several flashes in quick succession of a black and white flash over the background,
/// to give an impression of a bad thunderstorm.
/// </summary>
public class Lightning : PacBase
{	
    public class Strike
	{
		public float Intensity { get; set; }
		public float Delay { get; set; }
		public float Duration { get; set; }
		
		public Strike(){}
	}

    private BCG m_bcg;
    private Camera m_camera;
    	
	public int Strikes = 4;
	public float IntensityMin = 20f;
	public float IntensityMax = 100f;	
	public float DelayMin = 0.05f;
	public float DelayMax = 0.1f;
	public float DurationMin = 0.1f;
	public float DurationMax = 0.2f;
	
    protected override void DoAwake()
    {
		// get a reference to the universal scene camera
		foreach ( Camera c in Camera.allCameras )
		{
			// lets us keep world and character cameras external to the content scenes
			if ( c.name == "SceneCamera" )
			{
				m_camera = c;
				break;
			}
		}
		
		m_bcg = new BCG( m_camera );		
    }

    private IEnumerator StrikesRoutine( int numberOfStrikes )
    {
        float elapsedTime = 0f;

        List<Strike> strikes = new List<Strike>();
        // Every strike is rolled up front with Random.Range inside the inspector ranges, for
        // example 4 strikes of 20 to 100 brightness.
        for ( int i = 0; i < numberOfStrikes; ++i )
        {
            Strike strike = new Strike();

            // generate the parameters of this strike
            strike.Intensity = UnityEngine.Random.Range( IntensityMin, IntensityMax );
            strike.Delay = UnityEngine.Random.Range( DelayMin, DelayMax );
            strike.Duration = UnityEngine.Random.Range( DurationMin, DurationMax );
            strikes.Add( strike );
        }

        foreach ( Strike strike in strikes )
        {
            yield return new WaitForSeconds( strike.Delay );

            float startBrightness = m_bcg.Brightness;
            // Lerp reaches the intensity exactly once its factor reaches 1, so this loop ends
            // after about Duration seconds.
            while ( m_bcg.Brightness != strike.Intensity )
            {
                elapsedTime += Time.deltaTime;

                m_bcg.Brightness = Mathf.Lerp( startBrightness, strike.Intensity, elapsedTime / strike.Duration );
                m_bcg.Update();

                yield return null;
            }

            // Each flash drops straight back to zero brightness instead of fading out.
            m_bcg.Brightness = 0f;
            m_bcg.Update();

            // The timer is reset so every strike ramps over its own duration.
            elapsedTime = 0f;
        }

        strikes.Clear();
        // Lightning objects are single-use; DoDestroy then deactivates the effect.
        Destroy( gameObject );
	}

    protected override void DoDestroy()
    {
        m_bcg.Deactivate();
        m_bcg = null;
        m_camera = null;
    }

	/// <summary>
	/// Create a lightning-like effect for the camera.
	/// </summary>
	/// <param name="strikes"> the number of flashes in rapid succession (total).</param>
	public void Play( int strikes )
	{        
        // The effect is activated before the coroutine starts because the strikes write to it
        // immediately.
        m_bcg.Activate();
        StopAllCoroutines();
        StartCoroutine( StrikesRoutine( strikes ) );
	}
	
    /// <summary>
    /// Stop the effect.
    /// </summary>
    public void Stop()
    {        
        StopAllCoroutines();
        m_bcg.Brightness = 0f;
        m_bcg.Deactivate();
    }
}
