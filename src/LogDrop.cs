/*
 * Handles a log that drops and later hides; it starts deactivated when the saved
 * statue_king_busted state reads yes.
 */
using UnityEngine;
using PAC.Save;
using System.Collections;
using PAC.Animation;
using PAC.GameData.Serializables;

public class LogDrop : PacAnimation
{
	public FadingSprite m_fader;
	
	#region Overrides


	protected override void DoStart()
	{
		base.DoStart();
		GlobalState globalState = SaveSystem.Instance.GetGlobalState("statue_king_busted");
		if (globalState != null && globalState.Value == "yes")
		{
			gameObject.SetActive(false);
		}

		// These still register when the object has just been deactivated above.
		AddFunction("log_drop", DropIt);
		AddFunction("log_hide", HideIt);

	}
	
	public override void Stop()
	{

	}
	
	#endregion
	
	
	#region Functions
	
	protected IEnumerator DropIt()
	{
		animation.Play();
		yield return null;
	}
	
	protected IEnumerator HideIt()
	{
		m_fader.FadeOut(1);
		// Deactivation follows one second after FadeOut(1) is called.
		yield return new WaitForSeconds(1);
		gameObject.SetActive(false);
	}
	
	#endregion
	
}
