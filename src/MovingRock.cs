/*
 * Moves a rock by playing its default animation while three legacy emitters throw pebbles and dust
 * for five seconds. Emission then stops even if the animation is still running.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;

public class MovingRock : PacAnimation
{
	public GameObject pebbles;
	public GameObject dustBehind;
	public GameObject dustFront;
	public GameObject rock;
	
	#region Overrides


	protected override void DoStart()
	{
		base.DoStart();
		AddFunction("moved", MoveIt);
	}
	
	public override void Stop()
	{

	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator MoveIt()
	{
		rock.animation.Play();
		pebbles.particleEmitter.emit = true;
		dustBehind.particleEmitter.emit = true;
		dustFront.particleEmitter.emit = true;
		// Particles already emitted live out their lifetime after emit is switched off.
		yield return new WaitForSeconds(5);
		pebbles.particleEmitter.emit = false;
		dustBehind.particleEmitter.emit = false;
		dustFront.particleEmitter.emit = false;
	}
	
	#endregion
	
}
