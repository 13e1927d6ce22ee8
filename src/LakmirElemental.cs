/*
 * Animates the Lakmir elemental with a skinned-mesh fader and particle systems. On start it reads
 * a saved global state and shows the idle figure only when that state holds the expected value.
 * The appear coroutine fades in, runs flames and sparkles for two seconds and ends after three
 * seconds of the idle clip. The other coroutines fade out, dip to half alpha and back, or play the
 * core capture.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;
using PAC.Utility;

public class LakmirElemental : PacAnimation
{
	public ParticleSystem flame_1;
	public ParticleSystem flame_2;
	public ParticleSystem flame_3;
	public ParticleSystem flame_4;
	public ParticleSystem sparkles;
	public ParticleSystem elementalCore;
	public ParticleSystem elementalOuterCore;
	public string GlobalStateID = string.Empty;		// The global state to check
	public string ValueToLookFor = string.Empty; 	// The value of the global state we want to see
	
	public GameObject lakmirParticles;
	public GameObject image;
	private SkinnedMeshFader m_fader;
	
	#region Overrides
	
	protected override void DoAwake()
	{
		base.DoAwake();
		m_fader = image.GetComponent<SkinnedMeshFader>();
	}

	protected override void DoStart()
	{
		base.DoStart();
		
		// Check to see if we need to appear after a save
		var globalStateID = GlobalStateID == string.Empty ? "lakmir_appear_1" : GlobalStateID;
		// Empty inspector fields fall back to lakmir_appear_1 and there, so a scene can check
		// another state without code changes.
		var valueToLookFor = ValueToLookFor == string.Empty ? "there" : ValueToLookFor;
		GlobalState globalState = SaveSystem.Instance.GetGlobalState(globalStateID);
		// A missing state (null) counts as not matching, leaving the figure hidden at alpha 0.
		if (globalState != null && globalState.Value == valueToLookFor)
		{
			m_fader.Alpha = 1f;
			animation.Play("Lakmir_Idle");
		}
		else
		{
			m_fader.Alpha = 0f;
		}
		
		AddFunction("lakmir_appears", Appears);
		AddFunction("lakmir_destroyed", Destroyed);
		AddFunction("lakmir_elemental_irate", WasHit);
		AddFunction("lakmir_elemental_taken", Taken);
	}

	public override void Stop()
	{
	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator Appears()
	{
		m_fader.FadeIn(4);
		
		flame_1.enableEmission = true;
		flame_2.enableEmission = true;
		flame_3.enableEmission = true;
		flame_4.enableEmission = true;
		sparkles.enableEmission = true;
		
		StartCoroutine(ParticleStopper());
		
		// ParticleStopper runs alongside, while this yield holds the coroutine open for the three
		// seconds of LakmirBitches.
		yield return StartCoroutine(LakmirBitches("Lakmir_Idle"));
	}
	
	protected IEnumerator Destroyed()
	{
		m_fader.FadeOut(1);
		
		flame_1.enableEmission = false;
		flame_2.enableEmission = false;
		flame_3.enableEmission = false;
		flame_4.enableEmission = false;
		sparkles.enableEmission = false;
		
		yield return null;
	}
	
	IEnumerator WasHit()
	{
		// Alpha moves toward 0.5 over 1.5 seconds, then after the wait climbs back toward 1 over
		// another 1.5.
		m_fader.FadeTo(0.5f, 1.5f);
		yield return new WaitForSeconds(1.5f);
		m_fader.FadeTo(1f, 1.5f);
	}
	
	// Stop the particles after a bit
	IEnumerator ParticleStopper()
	{
		yield return new WaitForSeconds(2f);
		
		flame_1.enableEmission = false;
		flame_2.enableEmission = false;
		flame_3.enableEmission = false;
		flame_4.enableEmission = false;
		sparkles.enableEmission = false;
	}
	
	IEnumerator Taken()
	{
		elementalCore.animation.Play();
		elementalCore.enableEmission = true;
		// The fade-out and the outer core start 2.2 seconds after the core animation and emission
		// begin.
		yield return new WaitForSeconds(2.2f);
		m_fader.FadeOut(0.5f);
		elementalOuterCore.enableEmission = true;
	}
	
	IEnumerator LakmirBitches(string animToPlay)
	{
		animation.Play(animToPlay);
		yield return new WaitForSeconds(3);
	}

	#endregion
}
