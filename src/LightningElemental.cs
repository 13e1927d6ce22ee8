/*
 * Controls a lightning elemental made of seven particle systems and a particle fader. Appear calls
 * Fade(0, 1, 2) and holds for two seconds, and Irate plays one clip. Taken plays the taken clip
 * and damps every system for 5.5 seconds before setting new lifetimes and rates.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;

public class LightningElemental : PacAnimation
{
	public ParticleSystem lightningIdle1; // The large outer lightning
	public ParticleSystem lightningIdle2; // The inner lightning between hands
	public ParticleSystem lightningIdle3; // The inner ball between hands
	public ParticleSystem lightningIdle4; // Big Corona (glow)
	public ParticleSystem lightningIdle5; // Particles going up
	public ParticleSystem lightningIdle6; // Particles going down
	public ParticleSystem lightningIdle7; // The items suspended

	/// <summary>
	/// Set only from outside; this class never assigns it.
	/// </summary>
	public ClumsyParticleFader m_fader;
	
	#region Overrides


	protected override void DoStart()
	{
		base.DoStart();
		AddFunction("lightning_elemental_appears", Appear);
		AddFunction("lightning_elemental_irate", Irate);
		AddFunction("lightning_elemental_taken", Taken);
	}
	
	public override void Stop()
	{

	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator Appear()
	{
		m_fader.Fade(0f, 1, 2f);
		yield return new WaitForSeconds(2);
	}
	
	protected IEnumerator Irate()
	{	
		animation.Play("LightningElementalIrate");
		yield return null;
	}
	
	IEnumerator Taken()
	{
		animation.Play("LightningTaken");
		// During the 5.5 seconds every system gets a 0.3 second lifetime, with a rate of 10 for
		// the outer lightning and 5 for the rest.
		lightningIdle1.startLifetime = 0.3f;
		lightningIdle2.startLifetime = 0.3f;
		lightningIdle3.startLifetime = 0.3f;
		lightningIdle4.startLifetime = 0.3f;
		lightningIdle5.startLifetime = 0.3f;
		lightningIdle6.startLifetime = 0.3f;
		lightningIdle7.startLifetime = 0.3f;
		lightningIdle1.emissionRate = 10f;
		lightningIdle2.emissionRate = 5f;
		lightningIdle3.emissionRate = 5f;
		lightningIdle4.emissionRate = 5f;
		lightningIdle5.emissionRate = 5f;
		lightningIdle6.emissionRate = 5f;
		lightningIdle7.emissionRate = 5f;
		yield return new WaitForSeconds(5.5f);
		
		// Values after the wait differ per system: the outer lightning lives 1.5 seconds at rate
		// 4, the inner lightning emits at 50, and the inner ball lives 0.4 seconds.
		lightningIdle1.startLifetime = 1.5f;
		lightningIdle2.startLifetime = 0.3f;
		lightningIdle3.startLifetime = 0.4f;
		lightningIdle4.startLifetime = 0.3f;
		lightningIdle5.startLifetime = 0.3f;
		lightningIdle6.startLifetime = 0.3f;
		lightningIdle7.startLifetime = 0.3f;
		lightningIdle1.emissionRate = 4;
		lightningIdle2.emissionRate = 50;
		lightningIdle3.emissionRate = 5;
		lightningIdle4.emissionRate = 5;
		lightningIdle5.emissionRate = 5;
		lightningIdle6.emissionRate = 5;
		lightningIdle7.emissionRate = 5;
	}
	
	#endregion
}
