/*
 * Scripts the first entity's appearance, its attack that hurts the behemoth and its being shot by
 * the staff. Each is a timed coroutine acting on the same entity, behemoth and sound manager.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;
using PAC.Sound;

public class ShootEntityStaff1 : PacAnimation
{
	public GameObject entity_1;
	public ParticleSystem staffFire;
	public GameObject rip_1;
	public GameObject rip_2;
	public GameObject rip_3;
	public GameObject rip_4;
	public GameObject rip_5;
	public GameObject behemoth; 
	private string behemothNum = string.Empty;
	
	#region Overrides

	protected override void DoStart()
	{
		base.DoStart();
		AddFunction("ShootStaffAtEntity1", ShootStaff);
		AddFunction("Entity_1_Appear", AppearAnim);
		AddFunction("Entity1_Attack", Attack);
	}
	
	public override void Stop()
	{

	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator ShootStaff()
	{
		// Both staff loops are faded with 0.25 and 3 while the staff clip starts, then faded with
		// 0 and 1 at the blast.
		SoundManager.Instance.FadeClip("staff_loop_1", 0.25f, 3f, false);
		SoundManager.Instance.FadeClip("staff_loop_2", 0.25f, 3f, false);

		animation.Play();
		yield return new WaitForSeconds(2.5f);
		
		SoundManager.Instance.Play("staff_blast", 0.6f, false);
		SoundManager.Instance.FadeClip("staff_loop_1", 0f, 1f, false);
		SoundManager.Instance.FadeClip("staff_loop_2", 0f, 1f, false);
		
		yield return new WaitForSeconds(1.5f);
		// Timeline: blast at 2.5 s, staff fire and entity hit at 4.0 s, fire off at 9.5 s, and the
		// entity leaves at 10.5 s.
		staffFire.enableEmission = true;
		entity_1.animation.CrossFade("Entity1_Hit", 0.2f);
		
		yield return new WaitForSeconds(5.5f);
		staffFire.enableEmission = false;
		yield return new WaitForSeconds(1f);
		entity_1.animation.CrossFade("Entity1_Leave", 0.5f);
	}
	
	protected IEnumerator AppearAnim()
	{
		entity_1.animation.Play("Entity_1_Appear");
		// The entity blends into idle 3.2 seconds after the appear clip starts.
		yield return new WaitForSeconds(3.2f);
		
		entity_1.animation.CrossFade("Entity1_Idle", 0.5f);
		
	}
	
	protected IEnumerator Attack()
	{	
		entity_1.animation.Play("Entity1_Attack");
		yield return new WaitForSeconds(0.75f);
		rip_1.particleEmitter.emit = true;
		rip_2.particleEmitter.emit = true;
		rip_3.particleEmitter.emit = true;
		rip_4.particleEmitter.emit = true;
		rip_5.particleEmitter.emit = true;
		
		// Sound
		if (UnityEngine.Random.value < 0.5f)
		{
			// Random.value lies between 0 and 1, so hurt sound 1 or 2 is picked with about even
			// odds.
			behemothNum = "1";
		}
		else
		{
			behemothNum = "2";
		}
		SoundManager.Instance.Play("behemoth_hurt_" + behemothNum);
		// Flinched runs alongside, so the rips still stop at 1.0 s and the entity returns to idle
		// at 3.5 s.
		StartCoroutine(Flinched());
		
		yield return new WaitForSeconds(0.25f);
		rip_1.particleEmitter.emit = false;
		rip_2.particleEmitter.emit = false;
		rip_3.particleEmitter.emit = false;
		rip_4.particleEmitter.emit = false;
		rip_5.particleEmitter.emit = false;
		yield return new WaitForSeconds(2.5f);
		entity_1.animation.CrossFade("Entity1_Idle", 0.5f);
	}
	
	protected IEnumerator Flinched()
	{
		behemoth.animation.CrossFade("Flinch_1", 0.2f);
			yield return new WaitForSeconds(1);
			behemoth.animation.CrossFade("BehemothIdleLoop", 1.5f);
	}
	
	#endregion
}
