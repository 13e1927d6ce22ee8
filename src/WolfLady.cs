/*
 * Swaps between wolf meshes using their skinned-mesh faders. DoAwake caches the faders and DoStart
 * hides the attack mesh. Only "attack" does visible work: it fades the poised mesh out and the
 * attack mesh in over 0.5s while starting the attack and movement clips. "transform" and "dead"
 * only yield once.
 */
using System.Collections;
using UnityEngine;

public class WolfLady : PAC.Animation.PacAnimation
{
	public string ItemInstanceID;
	public GameObject poised;
	public GameObject attack;
	public GameObject normal;
	public GameObject attackAnim;
	public GameObject attackMove;
	/// <summary>
	/// m_fader comes from normal, m_fader_2 from poised and m_fader_3 from attack.
	/// </summary>
	private PAC.Utility.SkinnedMeshFader m_fader;
	private PAC.Utility.SkinnedMeshFader m_fader_2;
	private PAC.Utility.SkinnedMeshFader m_fader_3;
	
	
	protected override void DoAwake()
	{
		base.DoAwake();
		m_fader = normal.GetComponent<PAC.Utility.SkinnedMeshFader>();
		m_fader_2 = poised.GetComponent<PAC.Utility.SkinnedMeshFader>();
		m_fader_3 = attack.GetComponent<PAC.Utility.SkinnedMeshFader>();
	}
	
	protected override void DoStart()
	{
		base.DoStart();
		// The attack mesh starts invisible so that Attack's fade-in shows.
		m_fader_3.Alpha = 0.0f;
		
		AddFunction("transform", OptimusPrime);
		AddFunction("attack", Attack);
		AddFunction("dead", Dead);
	}
	
	public override void Stop ()
	{
		
	}
	
	//"Transform and roll out!"
	protected IEnumerator OptimusPrime()
	{

		yield return null;
	}
	
	protected IEnumerator Attack()
	{
		m_fader_2.FadeOut(0.5f);
		m_fader_3.FadeIn(0.5f);
		attackAnim.animation.Play("WolfAttack");
		attackMove.animation.Play("WolfAttackMovement");

		yield return null;
	}
	
	protected IEnumerator Dead()
	{
		yield return null;
	}
}
