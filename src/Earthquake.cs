using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PAC.Animation;
using PAC.Main;
using PAC.EventSystem;

/// <summary>
/// Causes an earthquake to happen, and zooms the camera in toward the epicenter during the quake.
/// </summary>
public class Earthquake : PacBase
{
    // cached inspector values
    private Camera m_camera;
	
	private IAnimation m_animation;

    // post processing effects
    private Zoom m_zoomIn;
    private Zoom m_zoomOut;
	private Blur m_blur;
        	
	// duration -> to be specified when Play() is called, total time that we want the quake to live for
	private float m_duration;	
	
	private IEnumerator EarthquakeRoutine()
	{
        Vector3 originalPos = m_camera.transform.position;
		Vector3 zoomedInPos = Vector3.one;
        
		m_blur = new Blur( m_camera );
		
        // Zoom in to ortho size 4.3 over 0.1 seconds, keeping the original camera position.
        m_zoomIn = new Zoom( m_camera, originalPos, 0.1f, 4.3f );
        m_zoomIn.Activate();
	
	    m_blur.Activate();

		// zoom in first
        while ( !m_zoomIn.isDone )
        {
            m_zoomIn.Update();
			yield return null;
        }
         
		// save the current zoom state as the starting point
		zoomedInPos = m_camera.transform.position;
		
        m_animation.Play( "Quake" );
		yield return new WaitForSeconds( m_duration );
        m_animation.Stop();

        // The quake animation may leave the camera rotated; reset it before zooming back.
        m_camera.transform.rotation = Quaternion.identity;
		
        m_zoomIn.Deactivate();

        // Zoom back to ortho size 4.5 at the original position, starting from the zoomed-in state.
        m_zoomOut = new Zoom( m_camera, originalPos, 0.1f, 4.5f );
        m_zoomOut.StartPosition = zoomedInPos;
        m_zoomOut.StartOrthoSize = 4.3f;
        m_zoomOut.Activate();
        
		// zoom out 		
        while ( !m_zoomOut.isDone )
        {
            m_zoomOut.Update();
            yield return null;
        }

        m_zoomOut.Deactivate();
        m_zoomIn.Deactivate();
		m_blur.Deactivate();

        // camera animation should be the ONLY thing use to broadcast this event
        EventManager.Instance.PostImmediately( new AnimationCompletedEvent( "Camera", "Quake" ) );		
		// Each earthquake object is single-use and removes itself once the sequence finishes.
		Destroy( gameObject );
	}
    
    private void OnDestroy()
    {
        m_blur = null;
        m_zoomIn = null;
        m_zoomOut = null;
        m_animation = null;
        m_camera = null;
    }
	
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
        
		// find the animation
		m_animation = AnimationManager.Instance.GetAnimation( "Camera" );
        // Kept across scene loads so the quake can finish while scenes change.
        Object.DontDestroyOnLoad( gameObject );
	}
	
	/// <summary>
	/// Causes the earthquake to happen.
	/// </summary>
	public void Play( float duration )
	{
        m_duration = duration;
        // Only one quake sequence runs at a time; Play stops a running one and restarts from the
        // beginning. Stop lets go of the camera animation, so it is found again here.
        Stop();
        m_animation = AnimationManager.Instance.GetAnimation( "Camera" );
        StartCoroutine( EarthquakeRoutine() );
	}
		
    /// <summary>
    /// Stop the effect.
    /// </summary>
    public void Stop()
    {        
        StopAllCoroutines();
        
        if ( m_zoomOut != null )
        {
            m_zoomOut.Deactivate();
            m_zoomOut = null;
        }

        if ( m_zoomIn != null )
        {
            m_zoomIn.Deactivate();
            m_zoomIn = null;
        }

        if ( m_blur != null )
        {
            m_blur.Deactivate();
            m_blur = null;
        }

        if ( m_animation != null )
        {
	        m_animation.Stop();
	        m_animation = null;
        }
    }
}
