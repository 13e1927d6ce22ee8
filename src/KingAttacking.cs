/*
 * Drives a king figure in two stages. Awaken makes the seated red eyes glow for one second. Attack
 * hides those eyes, shows the king image, plays the close-up and switches on red eyes that stay
 * on.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;

public class KingAttacking : PacAnimation
{
	public GameObject kingImage;
	public ParticleSystem redEye_1;
	public ParticleSystem redEye_2;
	public ParticleSystem sittingRedEye_1;
	public ParticleSystem sittingRedEye_2;

	
	#region Overrides


	protected override void DoStart()
	{
		base.DoStart();
		AddFunction("awaken", Awaken);
		AddFunction("attack", Attack);
	}
	
	public override void Stop()
	{

	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator Awaken()
	{
		
		sittingRedEye_1.enableEmission = true;
		sittingRedEye_2.enableEmission = true;
		yield return new WaitForSeconds(1.0f);
		sittingRedEye_1.enableEmission = false;
		sittingRedEye_2.enableEmission = false;
	}
	
	protected IEnumerator Attack()
	{
		// These are also switched off here in case attack is triggered while awaken's one second
		// glow is still running.
		sittingRedEye_1.enableEmission = false;
		sittingRedEye_2.enableEmission = false;
		
		kingImage.renderer.enabled = true;
		animation["Idle"].speed = 0.25f;
		animation["CloseUp"].speed = 0.5f;
		animation.Play("CloseUp");
		// CrossFade begins blending Idle in at once, so the half-speed close-up fades out across
		// 1.5 seconds.
		animation.CrossFade("Idle", 1.5f);
		redEye_1.enableEmission = true;
		redEye_2.enableEmission = true;
		yield return null;
	}
	
	#endregion
	
}
