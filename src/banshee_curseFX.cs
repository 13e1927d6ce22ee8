/*
 * Runs the curse effect by itself on start, with no trigger. The mesh alpha is set to 0 and fades
 * in over 1s, and a fade-out over 1s begins at 0.75s, before the fade-in completes.
 */
using System.Collections;
using UnityEngine;

public class banshee_curseFX : PAC.Animation.PacAnimation {

	PAC.Utility.MeshFader m_fader;
	
	protected override void DoAwake()
	{
		base.DoAwake();
		m_fader = GetComponent<PAC.Utility.MeshFader>();
	}
	
	protected override void DoStart()
	{
		base.DoStart();
		m_fader.Alpha = 0.0f;
		StartCoroutine(banshee_curse());	
	}
	
	
	public override void Stop ()
	{

	}
		
	protected IEnumerator banshee_curse()
	{
		m_fader.FadeIn(1);
		yield return new WaitForSeconds(0.75f);
		m_fader.FadeOut(1);
	}
}
