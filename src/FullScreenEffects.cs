using UnityEngine;
using PAC.Save;
using PAC.GUI;
using PAC.EventSystem;
using PAC.Utility;
using PAC.TransitionSystem;

/// <summary>
/// Screen overlay that follows the turn count.
/// </summary>
[AddComponentMenu("PAC/Gui/Windows/Full Screen Effects")]
class FullScreenEffects : NguiWindow 
{
	public ObjectFader Darkener;
	public Camera GameCamera;
	public int startFadeValue = 10;
    /// <summary>
    /// Reduced by each turn change's difference, so a difference of 3 takes 50 to 47.
    /// </summary>
    public float counter = 50;
    private float currentIntensityValue;

	protected override void AddMessageHandlers ()
	{
		base.AddMessageHandlers ();
		EventManager.Instance.Subscribe<TurnCountChanged>(onTurnCountUpdated);
	}

	protected override void RemoveMessageHandlers ()
	{
		base.RemoveMessageHandlers ();
		EventManager.Instance.Unsubscribe<TurnCountChanged>(onTurnCountUpdated);
	}
	
		
	protected override void DoStart()
	{
		base.DoStart();
		Darkener.Alpha = 0.0f;
		if (GameCamera == null)
		{
			GameCamera = Camera.main;
		}
	}

    private void onTurnCountUpdated(TurnCountChanged theEvent)
    {
        counter-= theEvent.Difference;

        // The overlay comes in once the counter falls below startFadeValue and is full at zero.
        currentIntensityValue = Mathf.Clamp01((startFadeValue - counter) / startFadeValue);
        GameCamera.GetComponent<ScreenOverlay>().intensity = currentIntensityValue;
    }

}
