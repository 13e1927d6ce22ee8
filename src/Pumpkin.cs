/*
 * Stages a pumpkin rising and bursting into fire through one timed coroutine. Both skinned-mesh
 * faders are fetched on awake and set to alpha 0 on start, so the pumpkin stays invisible until
 * Rises runs. Rises then switches crows, smoke and fire systems on and off on a fixed schedule and
 * fades the meshes out at the end.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;
using PAC.Utility;

public class Pumpkin : PacAnimation
{
	private SkinnedMeshFader m_fader_01;
	private SkinnedMeshFader m_fader_02;
	public GameObject crowStorm;
	public GameObject crowStorm2;
	public ParticleSystem headGlow;
	public ParticleSystem fireTop;
	public ParticleSystem fireInside;
	public ParticleSystem fireBehind;
	public ParticleSystem fireRightGround;
	public ParticleSystem fireLeftGround;
	public ParticleSystem fireMidGround;
	public ParticleSystem fireMidLast;
	public ParticleSystem fireEyeLeft;
	public ParticleSystem fireEyeRight;
	public GameObject image;
	public GameObject image2;
	public GameObject smoke_1;
	public GameObject smoke_2;
	
	#region Overrides

	protected override void DoAwake()
	{
		base.DoAwake();
		m_fader_01 = image.GetComponent<SkinnedMeshFader>();
		m_fader_02 = image2.GetComponent<SkinnedMeshFader>();
	}

	protected override void DoStart()
	{
		base.DoStart();
		m_fader_01.Alpha = 0;
		m_fader_02.Alpha = 0;
		AddFunction("Rises", Rises);
		
	}
	
	public override void Stop()
	{

	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator Rises()
	{
		crowStorm.SetActive(true);
		fireEyeLeft.enableEmission = true;
		fireEyeRight.enableEmission = true;
		smoke_1.particleEmitter.emit = true;
		smoke_2.particleEmitter.emit = true;
		
		m_fader_01.FadeIn(1f);
		m_fader_02.FadeIn(1f);
		
		animation.Play();
		fireBehind.enableEmission = true;
		
		// Timeline from the trigger: at 1.5 s the second crow storm, at 7.0 s the head glow and
		// inner fire, at 7.3 s the top fire with the eyes off, and at 16.0 s the ground burst.
		yield return new WaitForSeconds(1.5f);

		crowStorm2.SetActive(true);
		
		yield return new WaitForSeconds(5.5f);
		
		headGlow.enableEmission = true;
		fireInside.enableEmission = true;
		
		yield return new WaitForSeconds(0.3f);
		
		fireTop.enableEmission = true;
		fireEyeLeft.enableEmission = false;
		fireEyeRight.enableEmission = false;
		
		yield return new WaitForSeconds(8.7f);
		
		// Fire explodes.
		
		fireLeftGround.enableEmission = true;
		fireRightGround.enableEmission = true;
		fireMidGround.enableEmission = true;
		
		// The burst lasts 0.5 s. At 16.5 s every effect stops except the last mid fire, the meshes
		// start fading at 17.5 s and the last fire stops at 18.0 s.
		yield return new WaitForSeconds(0.5f);
		
		fireLeftGround.enableEmission = false;
		fireRightGround.enableEmission = false;
		fireMidGround.enableEmission = false;
		
		fireBehind.enableEmission = false;
		headGlow.enableEmission = false;
		fireInside.enableEmission = false;
		fireTop.enableEmission = false;
		smoke_1.particleEmitter.emit = false;
		smoke_2.particleEmitter.emit = false;
		crowStorm.SetActive(false);
		crowStorm2.SetActive(false);
		
		fireMidLast.enableEmission = true;
		
		yield return new WaitForSeconds(1f);

		m_fader_01.FadeOut(1f);
		m_fader_02.FadeOut(1f);
		yield return new WaitForSeconds(0.5f);
		fireMidLast.enableEmission = false;
	}
	
	#endregion
	
	
}
