/*
 * Controls the ice elemental's particle systems and animation. The registered freeze coroutine
 * turns two of the three ice systems on with a one second lifetime and plays the default clip. It
 * then schedules FreezeLake one second later to switch them off again. IrateIce sets a
 * shorter-lived burst on all three systems.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;

public class IceElementalUsed : PacAnimation
{
	public ParticleSystem idleIce_1; 
	public ParticleSystem idleIce_2; 
	public ParticleSystem idleIce_3; 
	
	#region Overrides


	protected override void DoStart()
	{
		base.DoStart();
		AddFunction("freeze", Freeze);
	}
	
	public override void Stop()
	{

	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator Freeze()
	{
		idleIce_1.enableEmission = true;
		idleIce_3.enableEmission = true;
		idleIce_1.startLifetime = 1.0f;
		idleIce_3.startLifetime = 1.0f;
		idleIce_1.emissionRate = 12f;
		idleIce_3.emissionRate = 16f;

		animation.Play();
		// Invoke finds the method by its string name, so renaming FreezeLake breaks this without a
		// compile error.
		Invoke("FreezeLake", 1);
		yield return null;
	}
	
	protected IEnumerator IceElementalTaken()
	{
		IrateIce();
		animation.Play("IceElementTaken");
		yield return null;
	}
	
	// Manage the state of the ice elemental.					
	void IrateIce()
	{
		idleIce_1.enableEmission = true;
		idleIce_1.startLifetime = 0.3f;
		idleIce_1.emissionRate = 12f;
		
		idleIce_2.enableEmission = true;
		
		idleIce_3.enableEmission = true;
		idleIce_3.startLifetime = 0.3f;
		idleIce_3.emissionRate = 16f;
	}
	
	void FreezeLake()
	{
		idleIce_1.enableEmission = false;
		idleIce_3.enableEmission = false;
	}
	
	#endregion
}
