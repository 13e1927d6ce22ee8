/*
 * Plays the staff animation, then the blast sound at 2.5 seconds, the behemoth's hurt sound and
 * flinch at 4 seconds, and a slow blend back into its idle loop at 5 seconds.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.Sound;

public class ShootBehemothStaff : PacAnimation
{
	public GameObject behemoth;
	
	#region Overrides

	protected override void DoStart()
	{
		base.DoStart();
		AddFunction("ShootStaffAtBehemoth", ShootIt);
	}

	public override void Stop()
	{

	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator ShootIt()
	{	
		animation.Play();
		yield return new WaitForSeconds(2.5f);
		
		SoundManager.Instance.Play("staff_blast");

		yield return new WaitForSeconds(1.5f);
		
		SoundManager.Instance.Play("behemoth_hurt_3");
		behemoth.animation.CrossFade("Flinch_1", 0.2f);
		yield return new WaitForSeconds(1);
		behemoth.animation.CrossFade("BehemothIdleLoop", 1.5f);
	}
	
	#endregion
}
