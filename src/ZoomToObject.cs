using UnityEngine;
using PAC.Animation;
using PAC.Main;
using PAC.EventSystem;
using PAC.PostProcess;
using System.Linq;

/// <summary>
/// Zoom in on a specified object in the scene.
/// </summary>
public class ZoomToObject : PacBase 
{
    // cached inspector values
    private Camera m_sceneCamera;

    // post processing effect
    private IEffect m_zoom;

    // store the starting position and size of the camera
    private Vector3 m_originalPosition;
    private float m_originalOrtho;

    // length in time of the zoom
    private float m_duration;

    // initialization
    protected override void DoAwake()
    {
        base.DoAwake();

        // get a reference to the universal scene camera
        foreach ( Camera c in Camera.allCameras )
        {
            // lets us keep world and character cameras external to the content scenes
            if ( c.name == "SceneCamera" )
            {
                m_sceneCamera = c;
                break;
            }
        }

        // The camera's state on awake is where ZoomOut returns.
        m_originalPosition = m_sceneCamera.transform.position;
        m_originalOrtho = m_sceneCamera.orthographicSize;
    }

    /// <summary>
    /// Update the in-game logic on this object.
    /// </summary>
    protected override void DoUpdate()
    {
        if ( m_zoom != null )
        {
            m_zoom.Update();
        }
    }

    /// <summary>
    /// Clean up.
    /// </summary>
    protected override void DoDestroy()
    {
        Reset();
    }

    /// <summary>
    /// Zoom to a scene object.
    /// </summary>
    /// <param name='target'>			Unique ID of the object to zoom into.</param>
    /// <param name='targetOrtho'>		Target orthographic size.</param>
    /// <param name='duration'>			Zoom length in time.</param>
    public void ZoomIn( string target, float targetOrtho, float duration )
    {
        // update the duration field
        m_duration = duration;

        // get the object to zoom to
        PacSceneItem go = GameController.Instance.GetObjects<PacSceneItem>().ToList().Find( ( PacSceneItem o )
            =>
            {
                // Matched by UniqueID; if nothing matches, no zoom starts and any previous effect
                // is kept.
                return o.UniqueID == target;
            }
        );
        
        // validate
        if ( go != null )
        {
            // create the effect
            m_zoom = new Zoom( m_sceneCamera, go.transform.position, m_duration, targetOrtho );
            m_zoom.Activate();
        }
    }

    /// <summary>
    /// Zoom out to the starting position.
    /// </summary>
    public void ZoomOut()
    {
        // ZoomOut reuses the duration from the last ZoomIn, so ZoomIn must run first for a
        // sensible length.
        m_zoom = new Zoom( m_sceneCamera, m_originalPosition, m_duration, m_originalOrtho );
        m_zoom.Activate();
    }

    /// <summary>
    /// Stop the effect.
    /// </summary>
    public void Reset()
    {
        if ( m_zoom != null )
        {
            m_zoom.Deactivate();
            m_zoom = null;
        }
    }
}
