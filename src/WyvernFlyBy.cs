/*
 * On "fly_by", this picks the image texture from the "bladed_sun_taken" state and restarts the
 * fly-by animation, whose Flying clip is set to double speed in DoAwake. 0.2s later it plays this
 * object's own default animation.
 */
using System.Collections;
using UnityEngine;

public class WyvernFlyBy : PAC.Animation.PacAnimation
{
	public GameObject flyBy;
	public GameObject image;
	
	public Texture withImage;
	public Texture withoutImage;
	
	protected override void DoAwake()
	{
		base.DoAwake();
		
		flyBy.animation["Flying"].speed = 2.0f;
		
	}
	
	protected override void DoStart()
	{
		base.DoStart();
		
		AddFunction("fly_by", FlyBy);
	}
	
	public override void Stop ()
	{
		
	}
	
	protected IEnumerator FlyBy()
	{
		CheckBladedSunGlobal ();
		Invoke("Fly", 0.2f);
		flyBy.animation.Stop();
		flyBy.animation.Play();
		yield return null;
	}
	
	private void CheckBladedSunGlobal()
	{
		PAC.GameData.Serializables.GlobalState globalState = PAC.Save.SaveSystem.Instance.GetGlobalState("bladed_sun_taken");
		
		if (globalState != null && globalState.Value == "yes")
		{
			// Reading renderer.material makes a per-renderer copy, so only this image changes.
			image.renderer.material.mainTexture = withoutImage;
		}
		
		else
			image.renderer.material.mainTexture = withImage;
	}
	
	private void Fly()
	{
		animation.Play();
	}
}
