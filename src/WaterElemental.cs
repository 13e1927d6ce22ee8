/*
 * Two triggers drive the water elemental. "irate" plays the irate clip on the elemental and
 * crossfades back to idle after 2.3s. "taken" sets the three water particle systems to 5 per
 * second with 0.2s lifetime while this object's own animation plays, and after 4s sets them to 1
 * per second with 1s lifetime.
 */
using System.Collections;
using UnityEngine;

public class WaterElemental : PAC.Animation.PacAnimation
{
	public ParticleSystem idleWater_1;
	public ParticleSystem idleWater_2;
	public ParticleSystem idleWater_3;
	public GameObject waterElemental;
	
	protected override void DoStart()
	{
		base.DoStart();
		AddFunction("water_elemental_irate", IrateWater);
		AddFunction("water_elemental_taken", WaterTaken);	
	}
	
	public override void Stop ()
	{
		
	}
	
	IEnumerator IrateWater()
	{
		waterElemental.animation.Play("WaterElementalIrate");
		yield return new WaitForSeconds(2.3f);
		waterElemental.animation.CrossFade("WaterElementalIdle", 0.5f);
	}
		
	protected IEnumerator WaterTaken()
	{
		idleWater_1.emissionRate = 5;
		idleWater_1.startLifetime = 0.2f;
		idleWater_2.emissionRate = 5;
		idleWater_2.startLifetime = 0.2f;
		idleWater_3.emissionRate = 5;
		idleWater_3.startLifetime = 0.2f;
		animation.Play("Water_Elemental");
		yield return new WaitForSeconds(4f);
		// These values are written regardless of what the systems used before the trigger.
		idleWater_1.emissionRate = 1;
		idleWater_1.startLifetime = 1f;
		idleWater_2.emissionRate = 1;
		idleWater_2.startLifetime = 1f;
		idleWater_3.emissionRate = 1;
		idleWater_3.startLifetime = 1f;
	}	
}
