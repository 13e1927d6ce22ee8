/*
 * "YorickTalkGround" plays the default animation; "YorickTalkGroundStop" stops it and deactivates
 * the talk effects, which nothing shown turns back on.
 */
using System.Collections;
using UnityEngine;

public class YorickTalkGround : PAC.Animation.PacAnimation
{
	public GameObject m_talkEffects;
	
	protected override void DoStart()
	{
		base.DoStart ();
		
		AddFunction("YorickTalkGround", Talk);
		AddFunction("YorickTalkGroundStop", TalkStop);
	}
	
	public override void Stop ()
	{
		
	}
	
	protected IEnumerator Talk()
	{
		animation.Play();
		yield return null;
	}
	
	protected IEnumerator TalkStop()
	{
		animation.Stop();
		m_talkEffects.SetActive(false);
		yield return null;
	}
}
