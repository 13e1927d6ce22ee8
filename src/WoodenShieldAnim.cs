/*
 * The "destroyed" trigger runs a timed Invoke chain. The shield clip plays at half speed; Hit at
 * 0.9s plays the hit clip, and Withstand 0.25s later crossfades and turns on fire and sparks.
 * DestroyShield at 1.5s keeps the fire on, stops the sparks, and StopFire 0.5s after that fades
 * the sprite and stops all emission.
 */
using System.Collections;
using UnityEngine;

public class WoodenShieldAnim : PAC.Animation.PacAnimation
{
	public ParticleSystem shieldFire;
	public GameObject sparks1;
	public GameObject sparks2;
	
	public GameObject woodenShieldImage;
	public FadingSprite m_fadingSprite;
	
	protected override void DoAwake()
	{
		base.DoAwake();
		
		m_fadingSprite = woodenShieldImage.GetComponent<FadingSprite>();		
	}
	
	protected override void DoStart()
	{
		base.DoStart();
		// The sprite starts fully opaque, so StopFire's fade-out begins from 1.
		m_fadingSprite.Alpha = 1;
		
		AddFunction("destroyed", Destroyed);
	}
	
	public override void Stop ()
	{
		
	}
	
	protected IEnumerator Destroyed()
	{
		animation["WoodenShield"].speed = 0.5f;
		animation.Play("WoodenShield");
				
		// Withstand fires at 1.15s and DestroyShield at 1.5s, so the sparks emit for about 0.35s.
		Invoke("Hit", 0.9f);
		Invoke("DestroyShield", 1.5f);

		yield return null;
	}
	
	private void Hit()
	{
		animation.Play("HitByFire");
		Invoke ("Withstand", 0.25f);
	}
	
	private void Withstand()
	{
		animation.CrossFade("Withstand", 0.5f);
		shieldFire.enableEmission = true;
		sparks1.particleEmitter.emit = true;
		sparks2.particleEmitter.emit = true;
	}
	
	private void Lower()
	{
		animation.Stop();
		Invoke ("StopFire", 0.5f);			
	}
	
	private void StopFire()
	{
		m_fadingSprite.FadeOut(0.75f);

		shieldFire.enableEmission = false;
		sparks1.particleEmitter.emit = false;
		sparks2.particleEmitter.emit = false;
	}
	
	private void DestroyShield()
	{
		shieldFire.enableEmission = true;
		sparks1.particleEmitter.emit = false;
		sparks2.particleEmitter.emit = false;
		Invoke ("StopFire", 0.5f);		
	}
}
