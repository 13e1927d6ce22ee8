using UnityEngine;
using PAC;
using PAC.GUI;

/// <summary>
/// An animated window that has a set of tween animations to play when it is
/// being called on and off.
/// </summary>
[AddComponentMenu("PAC/Gui/Windows/Tweening Window")]
[RequireComponent( typeof(UIPanel) )]
public class TweeningWindow : GuiWindow
{
    /// <summary>
    /// Length of each position tween in seconds, passed to TweenPosition.Begin for both opening and
    /// closing.
    /// </summary>
    public float TweenDuration = 1f;
    public bool TweenRelativeToPosition; // if true, destination position will be based off the window's current position
    public Vector3 TweenToPosition;
        
    private Vector3 m_startingPosition;

    protected override void DoStart()
    {
        base.DoStart();
        // Captured once at start so every Hide tween returns here, wherever earlier tweens left
        // the window.
        m_startingPosition = new Vector3( transform.position.x, transform.position.y, transform.position.z );
    }

    public override void Show()
    {
        if ( m_state == WindowState.Open )
            return;

        m_state = WindowState.DisplayStart;
        Play( true );
    }

    public override void Hide()
    {
        if ( m_state == WindowState.Closed )
            return;

        m_state = WindowState.CloseStart;
        Play( false );
    }

    /// <summary>
    /// Called by NGUI through callWhenFinished, so the name must match the string set in Play.
    /// </summary>
    protected virtual void OnFinished()
    {
        if ( m_state == WindowState.CloseStart )
            m_state = WindowState.Closed;
        else if ( m_state == WindowState.DisplayStart )
            m_state = WindowState.Open;
    }

    /// <summary>
    /// Play the tween animation.
    /// </summary>
    /// <param name="forward">forward == tween toward the destination, reverse == toward the starting point</param>
    protected virtual void Play( bool forward )
    {
        // position tween
        Vector3 positionDestination = new Vector3( 0f, 0f, 0f );
        // Relative mode adds the offset to the position at the time of the call; otherwise the
        // offset is a world position. Example: window at (2,0,0), offset (0,5,0) gives (2,5,0)
        // relative, (0,5,0) absolute. Hiding returns to the starting position in both modes.
        if ( TweenRelativeToPosition )
        {
            // set the destination relative to the window's current position if need be
            positionDestination.Set( transform.position.x, transform.position.y, transform.position.z );
        }

        if ( forward )
        {    
            // destination offset
            positionDestination += TweenToPosition;
        }
        else
        {
            // destination is whereever the window started
            positionDestination = m_startingPosition;
        }

        // Begin reuses or adds the tween on this object, so a new Show or Hide redirects the
        // window from wherever it is.
        TweenPosition tweenPosition = TweenPosition.Begin( gameObject, TweenDuration, positionDestination );
        tweenPosition.eventReceiver = gameObject;
        tweenPosition.callWhenFinished = "OnFinished";                
    }
}
