/*
 * Animates the wyvern through separate objects for lift-off, attack and eating, plus a root that
 * moves the whole creature. SetTextures picks the image textures from the "bladed_sun_taken"
 * global state on start and again on "blade_taken". The other triggers switch which image renderer
 * shows, play or stop the clips, and toggle the dazed-stars emitter and the cloud.
 */
using System.Collections;
using UnityEngine;

public class WyvernAnims : PAC.Animation.PacAnimation
{
	public GameObject liftOff;
	public GameObject attack;
	public GameObject eating;
	public GameObject paralyzed;
	
	public GameObject rootWyvern;
	
	public Texture liftOff_with;
	public Texture liftOff_without;
	public Texture attack_with;
	public Texture attack_without;
	public Texture eating_with;
	public Texture eating_without;
	
	public GameObject liftOff_image;
	public GameObject attack_image;
	public GameObject eating_image;
	public GameObject paralyzed_image;
	
	public GameObject bladeSun;
	public GameObject dazedStars;
	public ParticleSystem cloud;
	
	protected override void DoStart()
	{
		base.DoStart();
		SetTextures ();
		
		AddFunction("blade_taken", BladeTaken);
		AddFunction("lift_off", LiftOff);
		AddFunction("attack", Attack);
		AddFunction("eating", Eating);
		AddFunction("landing", Landing);
		AddFunction("paralyzed", Paralyzed);
	}
	
	public override void Stop ()
	{
		
	}
	
	private void SetTextures()
	{
		// Changing sharedMaterials alters the material assets themselves, so every renderer using
		// them changes too; the eating image gets the "without" texture whatever the state.
		foreach (Material material in eating_image.renderer.sharedMaterials)
						material.mainTexture = eating_without;
		
		PAC.GameData.Serializables.GlobalState globalState = PAC.Save.SaveSystem.Instance.GetGlobalState("bladed_sun_taken");
		
		// A missing state or any value other than "yes" selects the "with" textures.
		if (globalState != null && globalState.Value == "yes")
		{
			foreach (Material material in liftOff_image.renderer.sharedMaterials)
				material.mainTexture = liftOff_without;
			foreach (Material material in attack_image.renderer.sharedMaterials)
				material.mainTexture = attack_without;
		}
		
		else
		{
			foreach (Material material in liftOff_image.renderer.sharedMaterials)
				material.mainTexture = liftOff_with;
			foreach (Material material in attack_image.renderer.sharedMaterials)
				material.mainTexture = attack_with;		
		}
	}

	
	protected IEnumerator BladeTaken()
	{
		SetTextures ();
		yield return null;
	}
	
	protected IEnumerator LiftOff()
	{
		dazedStars.particleEmitter.emit = false;
		liftOff_image.renderer.enabled = true;
		eating.animation.Stop();
		liftOff.animation.CrossFade("LiftOff", 0.25f);
		rootWyvern.animation.CrossFade("FlyAway", 0.5f);
		yield return new WaitForSeconds(1f);
		// The lift-off clip is stopped after 1s, while the root's FlyAway crossfade carries on.
		liftOff.animation.Stop();
	}
	
	protected IEnumerator Attack()
	{
		cloud.enableEmission = true;
		// The cloud emits for 2s before the attack image replaces the eating and lift-off images.
		yield return new WaitForSeconds(2f);
		attack_image.renderer.enabled = true;
		eating_image.renderer.enabled = false;
		liftOff_image.renderer.enabled = false;
		
		attack.animation.Play();
		liftOff.animation.Stop();
		
		// This stops FlyAway or any other root clip before starting the bobbing clip.
		rootWyvern.animation.Stop();
		rootWyvern.animation.Play("WyvernBobing");
		dazedStars.particleEmitter.emit = false;
		cloud.enableEmission = false;
	}
	
	protected IEnumerator Eating()
	{
		dazedStars.particleEmitter.emit = false;
		yield return null;
	}
	
	protected IEnumerator Landing()
	{
		dazedStars.particleEmitter.emit = false;
		liftOff.animation.Play("Default Take");
		eating.animation.Play();
		rootWyvern.animation.Play("LiftOff");
		
		// The root plays its LiftOff clip for 2s, then crossfades into bobbing.
		yield return new WaitForSeconds(2f);
		rootWyvern.animation.CrossFade("WyvernBobing", 0.5f);
	}
	
	protected IEnumerator Paralyzed()
	{
		dazedStars.particleEmitter.emit = true;
		yield return null;
	}
}
