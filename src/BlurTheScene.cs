using UnityEngine;
using PAC.Animation;
using PAC.Main;
using PAC.EventSystem;
using PAC.PostProcess;

/// <summary>
/// Plays a blur on the main scene's default camera. Use to
/// focus on a particular part of the scene.
/// </summary>
public class BlurTheScene : PacBase
{
    // cached inspector values
    private Camera m_sceneCamera;

    // post processing effect
    private RadialBlur m_blur;

    // time length of the transition effect
    private float m_duration;

    // start value for the blur amount
    private float m_startAmount;

    // value to lerp to over lifetime of effect
    private float m_targetAmount;

    // to calculate the blur amount based off the total elapsed time
    private float m_startTime;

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
    }
            
    /// <summary>
    /// Update the in-game logic on this object.
    /// </summary>
    protected override void DoUpdate()
    {
        if ( m_blur != null )
        {
            float elapsedTime = Time.time - m_startTime;
            // Lerp clamps its factor, so after the duration the amount holds at the target. A zero
            // duration reaches the target at once.
            m_blur.Amount = Mathf.Lerp( m_startAmount, m_targetAmount, m_duration > 0f ? elapsedTime / m_duration : 1f );
            m_blur.Update();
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
    /// Blurs the scene.
    /// </summary>
    /// <param name='targetValue'> amount of blur. </param>
    /// <param name='duration'> Duration in time of the effect.</param>
    public void Blur( float targetValue, float duration )
    {
        // Calling again mid-blur restarts the clock and lerps from the current amount, so changes
        // in strength stay smooth.
        m_duration = duration;
        m_targetAmount = targetValue;
        m_startTime = Time.time;

        // check if the effect has not been initialized
        if ( m_blur == null )
        {
            // it was not, set the starting values
            m_startAmount = 0f;

            // create the effect ( initial value is not important because it
            // will be overridden on the next update )
            m_blur = new RadialBlur( m_sceneCamera, 0f );
            // Activate happens only on first creation; later calls retarget the existing effect
            // instead of stacking a second one.
            m_blur.Activate();
        }
        else
        {
            // Continue from the live amount instead of zero to avoid a visible jump.
            m_startAmount = m_blur.Amount;
        }
    }

    /// <summary>
    /// Stop the effect.
    /// </summary>
    public void Reset()
    {
        if ( m_blur != null )
        {
            // After Reset the next Blur call builds a fresh effect that starts from zero.
            m_blur.Deactivate();
            m_blur = null;
        }
    }
}
