/*
 * Flashes a lightning strike for 0.3 seconds. Strike switches on the particle system on this
 * object, the flash and first effect systems, and three legacy emitters. Invoke then calls
 * StopStrike by name to switch the same six off.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;

public class LightningStrike : PacAnimation
{
	public ParticleSystem flash;
	public ParticleSystem lightningFX_1;
	public GameObject lightningFX_2;
	public GameObject lightningFX_3;
	public GameObject lightningFX_4;
	
	#region Overrides

	protected override void DoStart()
	{
		base.DoStart();
		AddFunction("strike", Strike);
	}
	
	public override void Stop()
	{

	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator Strike()
	{
		// Uses the ParticleSystem component on this GameObject, so the script must sit on an
		// object that has one.
		particleSystem.enableEmission = true;
		flash.particleSystem.enableEmission = true;
		lightningFX_1.particleSystem.enableEmission = true;
		lightningFX_2.particleEmitter.emit = true;
		lightningFX_3.particleEmitter.emit = true;
		lightningFX_4.particleEmitter.emit = true;

		Invoke("StopStrike", 0.3f);
		yield return null;
	}
	
	void StopStrike()
	{
		particleSystem.enableEmission = false;
		flash.particleSystem.enableEmission = false;
		lightningFX_1.particleSystem.enableEmission = false;
		lightningFX_2.particleEmitter.emit = false;
		lightningFX_3.particleEmitter.emit = false;
		lightningFX_4.particleEmitter.emit = false;
	}
	
	#endregion
}
