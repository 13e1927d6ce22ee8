/*
 * Forces the "yorick" UI object visible for 4 seconds and plays the default animation.
 */
using System.Collections;
using UnityEngine;

public class YorickTalkShort : PAC.Animation.PacAnimation
{
	protected override void DoStart()
	{
		base.DoStart ();
		
		AddFunction("YorickTalkShort", Talk);
	}
	
	public override void Stop ()
	{
		
	}
	
	protected IEnumerator Talk()
	{
		PAC.GUI.GuiManager.Instance.Post(PAC.GUI.GuiMessages.ForceShowUIObjectTimed, "yorick", 4.0f);
		animation.Play();
		yield return null;
	}
}
