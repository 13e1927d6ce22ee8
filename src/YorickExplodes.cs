/*
 * Plays the explosion animation on the "YorickExplodes" trigger. A TransitionReadyEvent,
 * subscribed in DoStart, stops and rewinds the animation so the next play starts from its first
 * frame.
 */
using System.Collections;
using UnityEngine;

public class YorickExplodes : PAC.Animation.PacAnimation
{
	protected override void DoStart()
	{
		base.DoStart ();
		
		AddFunction("YorickExplodes", YourHeadAsplode);
		
		PAC.EventSystem.EventManager.Instance.Subscribe<PAC.TransitionSystem.TransitionReadyEvent> (OnTransitionReady);
	}
	
	protected override void DoDestroy()
	{
		base.DoDestroy();
		
		// This removes the same handler added in DoStart, pairing subscribe with unsubscribe over
		// the component's life.
		PAC.EventSystem.EventManager.Instance.Unsubscribe<PAC.TransitionSystem.TransitionReadyEvent> (OnTransitionReady);
	}
		
	public override void Stop ()
	{
		
	}
	
	void OnTransitionReady (PAC.TransitionSystem.TransitionReadyEvent theEvent)
	{
		animation.Stop();
		animation.Rewind();
	}
	
	protected IEnumerator YourHeadAsplode()
	{
		animation.Play();
		yield return null;
	}
}
