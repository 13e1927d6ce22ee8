/*
 * Drives the wraith by fading all of its child skinned-mesh faders. They are hidden at start and
 * fade in with smoke on "appear". "attacked" dips them to half and back, and "destroyed" starts
 * the fire, then fades them out. "destroyed_green" removes red from five fire systems' start
 * colors and then runs the same burn.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WraithScript : PAC.Animation.PacAnimation
{	
	public ParticleSystem smoke;
	public ParticleSystem fire_1;
	public ParticleSystem fire_2;
	public ParticleSystem fire_3;
	public ParticleSystem fire_4;
	public ParticleSystem fire_5;
	
	private List<SkinnedMeshRenderer> m_renders = new List<SkinnedMeshRenderer>();
	private List<PAC.Utility.SkinnedMeshFader> m_faders = new List<PAC.Utility.SkinnedMeshFader>();
	
	protected override void DoAwake()
	{
		base.DoAwake ();
		
		m_renders = GetComponentsInChildren<SkinnedMeshRenderer> ().ToList ();
		// These are the faders on active children found at Awake; every fade below applies to all
		// of them together.
		m_faders = GetComponentsInChildren<PAC.Utility.SkinnedMeshFader> ().ToList ();
	}
	
	protected override void DoStart()
	{
		base.DoStart();
		
		m_faders.ForEach(f => f.Alpha = 0);
		
		AddFunction("appear", Appear);
		AddFunction("attacked", ComeBack);
		AddFunction("destroyed", Burn);
		AddFunction("destroyed_green", BurnGreen);
	}
	
	public override void Stop ()
	{
		
	}
	
	protected IEnumerator Appear()
	{
		smoke.enableEmission = true;
		m_faders.ForEach(f => f.FadeIn(1.0f));
		yield return null;
	}
	
	IEnumerator ComeBack()
	{
		// The second fade starts at 0.25s, before this 0.5s fade ends, and begins from whatever
		// alpha was reached by then.
		m_faders.ForEach(f => f.Fade (f.Alpha,0.5f,0.5f));
		yield return new WaitForSeconds(0.25f);
		m_faders.ForEach(f => f.Fade (f.Alpha,1.0f,0.5f));
	}
	
	protected IEnumerator Burn()
	{
		smoke.enableEmission = false;
		// Play(true) also plays fire_1's child particle systems.
		fire_1.Play(true);
		yield return new WaitForSeconds(1.5f);
		m_faders.ForEach(f => f.FadeOut(0.7f));
		yield return new WaitForSeconds(0.5f);
	}
	
	protected IEnumerator BurnGreen()
	{
		MakeItGreen(fire_1);
		MakeItGreen(fire_2);
		MakeItGreen(fire_3);
		MakeItGreen(fire_4);
		MakeItGreen(fire_5);
		// Yielding the started coroutine waits until Burn finishes.
		yield return StartCoroutine (Burn ());
	}
	
	void MakeItGreen(ParticleSystem system)
	{
		// startColor is a struct, so the changed copy is assigned back: (1,0.5,0,1) becomes
		// (0,0.5,0,1), and repeat calls change nothing more.
		Color c = system.startColor;
		c.r = 0;
		system.startColor = c;
	}
}
