/*
 * Raises a shield by playing its clip at half speed, then cross-fades into the lowering clip two
 * seconds later through an Invoke that looks Lower up by name.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;

public class IronShieldroom4 : PacAnimation
{		
	#region Overrides

	protected override void DoStart()
	{
		base.DoStart();
		AddFunction("raise", Raise);
	}
	
	public override void Stop()
	{

	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator Raise()
	{
		animation["WoodenShield"].speed = 0.5f;
		animation.Play("WoodenShield");
		Invoke("Lower", 2f);
		yield return null;
	}
	
	void Lower()
	{
		animation.CrossFade("WoodenShieldLower", 0.5f);
	}

	#endregion
}
