/*
 * Plays an ice elemental's animation clips. Two coroutines are handed to AddFunction under trigger
 * names: one plays the irate clip and settles back into idle, the other plays the taken clip.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;

public class IceElementAnim : PacAnimation
{
	public ParticleSystem idleIce_1; 
	public ParticleSystem idleIce_2; 
	public ParticleSystem idleIce_3; 
	public GameObject iceObject;
	
	#region Overrides


	protected override void DoStart()
	{
		base.DoStart();
		AddFunction("ice_elemental_irate", IrateIce);
		AddFunction("ice_elemental_taken", IceElementalTaken);
	}
	
	public override void Stop()
	{

	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator IrateIce()
	{
		animation.Play("IceElementalIrate");
		// The irate clip gets 1.5 seconds before idle is blended in over 0.5 seconds.
		yield return new WaitForSeconds(1.5f);
		animation.CrossFade("IceElementalIdle", 0.5f);
	}
	
	protected IEnumerator IceElementalTaken()
	{
		animation.Play("IceElementTaken");
		yield return null;
	}

	#endregion
	
}
