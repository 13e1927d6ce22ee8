/*
 * Forces the "yorick" UI object visible for 7 seconds and plays the default animation.
 */
using System.Collections;
using UnityEngine;

public class YorickTalkLong : PAC.Animation.PacAnimation
{
	protected override void DoStart()
	{
		base.DoStart ();
		
		AddFunction("YorickTalkLong", Talk);
	}
	
	public override void Stop ()
	{
		
	}
	
	protected IEnumerator Talk()
	{
		PAC.GUI.GuiManager.Instance.Post(PAC.GUI.GuiMessages.ForceShowUIObjectTimed, "yorick", 7.0f);
		animation.Play();
		yield return null;
	}
}
