using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using PAC.PostProcess;
using PAC.Sound;
using PAC.Main;

/// <summary>
/// An unnatural skewing of the screen
/// - warping and twirling visual effects
/// </summary>
public class Warp : PacBase
{	
    private Camera m_camera;
	
	private Twirl m_twirl;	
	private RGBSplit m_rgbSplit;
	
	private float m_startAngle;
	private float m_targetAngle;
	private float m_duration;
	
    // initialization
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
				
		m_twirl = new Twirl( m_camera, 0f );		
		// Built once on awake and only toggled by Play; Stop releases them and destroys the
		// object.
		m_rgbSplit = new RGBSplit( m_camera, 3f, 0f );
		Object.DontDestroyOnLoad( gameObject );
    }	
	
    private IEnumerator Routine()
    {
		float elapsedTime = 0f;
        while ( !m_twirl.isDone )
        {
			elapsedTime += Time.deltaTime;
			// The twirl angle ramps from its value at Play time to the target; calling Play again
			// continues from the current angle.
			m_twirl.Angle = Mathf.Lerp( m_startAngle, m_targetAngle, elapsedTime / m_duration );
            m_twirl.Update();
            yield return null;
        }
    }
	
	public void Play( float targetAngle, float duration )
	{        
		m_startAngle = m_twirl.Angle;	
		m_targetAngle = targetAngle;
        m_duration = duration;	
        m_twirl.Activate();
		m_rgbSplit.Activate();
		StopAllCoroutines();
        StartCoroutine( Routine() );
	}
	
	public void Stop()
	{
        StopAllCoroutines();
		m_twirl.Deactivate();
		m_rgbSplit.Deactivate();
		m_camera = null;
		m_twirl = null;
		m_rgbSplit = null;		
		// Stop is terminal: the fields are cleared and the object destroyed, so Play cannot follow
		// it.
		Destroy( gameObject );
	}
}
