/*
 * Animates a shield being raised and then either holding or breaking under fire, chained through
 * Invoke calls that name methods as strings. Both triggers play the shield clip at half speed and
 * call Hit at 0.9 seconds; Hit starts Withstand's fire and sparks 0.25 seconds later. Raise lowers
 * the shield at 4 seconds. Destroyed instead calls DestroyShield at 1.5 seconds, which stops the
 * fire at 2.0 and lowers at 4.5.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;

public class IronShieldAnim : PacAnimation
{
	public ParticleSystem shieldFire;
	public ParticleSystem shieldFireFront;
	public GameObject sparks1;
	public GameObject sparks2;
	
	public FadingSprite m_fadingSprite;
	public GameObject ironShieldImage;
	
	#region Overrides

	protected override void DoAwake()
	{
		base.DoAwake();
		// Overwrites any inspector value, so ironShieldImage must carry a FadingSprite; DoStart
		// then sets its Alpha to 1.
		m_fadingSprite = ironShieldImage.GetComponent<FadingSprite>();
	}

	protected override void DoStart()
	{
		base.DoStart();
		m_fadingSprite.Alpha = 1f;
		AddFunction("raise", Raise);
		AddFunction("destroyed", Destroyed);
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
		Invoke("Hit", 0.9f);
		Invoke("Lower", 4f);
		yield return null;
	}
	
	protected IEnumerator Destroyed()
	{
		animation["WoodenShield"].speed = 0.5f;
		animation.Play("WoodenShield");
		Invoke("Hit", 0.9f);
		Invoke("DestroyShield", 1.5f);
		yield return null;
	}
	
	void Hit()
	{
		animation.Play("HitByFire");
		Invoke("Withstand", 0.25f);
	}
	
	void Withstand()
	{
		animation.CrossFade("Withstand", 0.5f);
		shieldFire.enableEmission = true;
		sparks1.particleEmitter.emit = true;
		sparks2.particleEmitter.emit = true;
	}
	
	void Lower()
	{
		animation.CrossFade("WoodenShieldLower", 0.5f);
		shieldFire.enableEmission = false;
		sparks1.particleEmitter.emit = false;
		sparks2.particleEmitter.emit = false;
	}
	
	void StopFire()
	{
		shieldFire.enableEmission = false;
		shieldFireFront.enableEmission = false;
	}
	
	/// <summary>
	/// Withstand has already turned the sparks on at 1.15 seconds, so they are switched off here;
	/// the sprite fade starts after its 0.5 second delay.
	/// </summary>
	void DestroyShield()
	{
		shieldFireFront.enableEmission = true;
		sparks1.particleEmitter.emit = false;
		sparks2.particleEmitter.emit = false;
		m_fadingSprite.FadeOut(0.75f, 0.5f); // Duration, delay
		Invoke("StopFire", 0.5f);
		Invoke("Lower", 3);
	}

	#endregion
	
}
