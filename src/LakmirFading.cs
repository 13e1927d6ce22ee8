/*
 * Follows the same scheme as the Lakmir elemental, but with a fixed save check on lakmir_appear_1
 * equal to there. Irate and Taken change the start sizes of the flames and sparkles instead of
 * fading. Taken also plays the staff-capture clips on the figure and, when assigned, on
 * lakmirParticles. Appears fades in with FadeIn(4), runs two seconds of particles and waits three
 * seconds on the idle clip.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;
using PAC.Utility;

public class LakmirFading : PacAnimation
{
	public ParticleSystem flame_1;
	public ParticleSystem flame_2;
	public ParticleSystem flame_3;
	public ParticleSystem flame_4;
	public ParticleSystem sparkles;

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
		GlobalState globalState = SaveSystem.Instance.GetGlobalState("lakmir_appear_1");
		// Without that saved value the figure starts at alpha 0 and stays hidden until Appears is
		// triggered.
		if (globalState != null && globalState.Value == "there")
		{
			m_fader.Alpha = 1f;
			animation.Play("lakmir_idle_anim");
		}
		else
		{
			m_fader.Alpha = 0f;
		}
		
		AddFunction("lakmir_appears", Appears);
		AddFunction("lakmir_destroyed", Destroyed);
		AddFunction("lakmir_elemental_irate", Irate);
		AddFunction("lakmir_elemental_taken", Taken);
	}

	public override void Stop()
	{
	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator Appears()
	{
		animation.Play();
		
		m_fader.FadeIn(4);
		
		flame_1.enableEmission = true;
		flame_2.enableEmission = true;
		flame_3.enableEmission = true;
		flame_4.enableEmission = true;
		sparkles.enableEmission = true;
		
		StartCoroutine(ParticleStopper());
		
		// LakmirBitches plays the idle clip right away, before its three second wait.
		yield return StartCoroutine(LakmirBitches("lakmir_idle_anim"));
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
	
	protected IEnumerator Irate()
	{
		// startSize only affects particles emitted after this, so existing ones keep their size.
		flame_1.startSize = 0.5f;
		flame_2.startSize = 0.5f;
		flame_3.startSize = 0.5f;
		flame_4.startSize = 0.5f;
		sparkles.startSize = 0.8f;
		yield return null;
	}

	protected IEnumerator Taken()
	{
		flame_1.startSize = 0.3f;
		flame_2.startSize = 0.3f;
		flame_3.startSize = 0.3f;
		flame_4.startSize = 0.3f;
		sparkles.startSize = 0.1f;
		
		animation.Play("SuckedIntoStaff");
		// Unity's object bool test skips this when lakmirParticles is unassigned or destroyed.
		if (lakmirParticles)
		{
			lakmirParticles.animation.Play("ElementalSucked");
		}
		yield return null;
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

	IEnumerator LakmirBitches(string animToPlay)
	{
		animation.Play(animToPlay);
		yield return new WaitForSeconds(3);
	}


	#endregion
}
