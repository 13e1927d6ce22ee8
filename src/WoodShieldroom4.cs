/*
 * The "raise" trigger plays the shield clip at half speed, then crossfades to the lowering clip 2s
 * later through Invoke.
 */
using System.Collections;
using UnityEngine;

public class WoodShieldroom4 : PAC.Animation.PacAnimation
{

	protected override void DoStart()
	{
		base.DoStart();
		
		AddFunction("raise", Raise);
	}
	
	public override void Stop ()
	{
		
	}
	
	protected IEnumerator Raise()
	{
		animation["WoodenShield"].speed = 0.5f;
		animation.Play("WoodenShield");		
				
		// Invoke finds the method by its string name, so renaming Lower breaks this call without a
		// compile error.
		Invoke("Lower", 2f);

		yield return null;
	}
	
	private void Lower()
	{
		animation.CrossFade("WoodenShieldLower", 0.5f);
	}
}
