/*
 * Components that add to and take from the room lighting total through LightingManager, each
 * pairing every addition with a matching subtraction. Some pair them on particle or animation
 * playback, one on item state, and some on object lifetime. TemporaryLighting hands a timed light
 * to the manager. UITorchUpdateLighting mirrors the saved torch use count into the manager each
 * turn. WarlockEyesLight forces the room lighting while a bleach effect fades in and out.
 */
using System.Collections;
using PAC;
using PAC.GameData.Serializables;
using PAC.Main;
using PAC.Save;
using PAC.Utility;
using UnityEngine;

public class BurnParticleLighting : MonoBehaviour
{
	public float TimeDelay;

	public int LightValue = 10;

	private bool m_playing;

	/// <summary>
	/// True while no addition is outstanding; OnDestroy subtracts only when it is false.
	/// </summary>
	private bool m_reset = true;

	private void OnDestroy()
	{
		if (!m_reset)
		{
			LightingManager.Instance.UpdateRoomLighting(-LightValue, -1f);
		}
	}

	private void Update()
	{
		// m_playing detects edges, so the light is added once when playback starts and removed
		// once when it stops, not on every frame.
		if ((bool)base.particleSystem && base.particleSystem.isPlaying)
		{
			if (!m_playing)
			{
				m_playing = true;
				m_reset = false;
				LightingManager.Instance.UpdateRoomLighting(LightValue, -1f);
			}
		}
		else if (m_playing)
		{
			m_playing = false;
			m_reset = true;
			LightingManager.Instance.UpdateRoomLighting(-LightValue, -1f);
		}
	}
}
public class LightWhileAnimating : MonoBehaviour
{
	public float TimeDelay;

	public int LightValue = 10;

	private bool m_lightOn;

	private void Start()
	{
		StartCoroutine(LightRoutine());
	}

	private void OnDestroy()
	{
		// Stopping the routine first keeps it from subtracting again; m_lightOn shows whether the
		// addition is still unmatched.
		StopAllCoroutines();
		if (m_lightOn)
		{
			LightingManager.Instance.UpdateRoomLighting(-LightValue, -1f);
		}
	}

	private IEnumerator LightRoutine()
	{
		if (TimeDelay > 0f)
			yield return new WaitForSeconds(TimeDelay);
		m_lightOn = true;
		LightingManager.Instance.UpdateRoomLighting(LightValue, -1f);
		// If there is no Animation, or it is not playing, the light is removed on the same frame
		// it was added.
		while (animation != null && animation.isPlaying)
		{
			yield return null;
		}
		LightingManager.Instance.UpdateRoomLighting(-LightValue, -1f);
		m_lightOn = false;
	}
}
[RequireComponent(typeof(PacItem))]
public class StateBasedUpdateLighting : ItemStateChangedListener
{
	public LightingManager.LightingEffectType LightingType;

	public int FixedLightingValue;

	public string OnStateName = string.Empty;

	public string OffStateName = string.Empty;

	public bool LightSourceActive { get; private set; }

	protected override void DoStart()
	{
		// With no preset and no fixed value the component can have no effect, so it removes
		// itself.
		if (LightingType == LightingManager.LightingEffectType.None && FixedLightingValue == 0)
		{
			Debugger.Log(Debugger.Severity.Warning, "The Lighting type isn't set and the lighting value is 0, this StateBasedUpdate cant affect anything");
			Object.Destroy(this);
			return;
		}
		// A preset overwrites the inspector's value; Torch and Candle also overwrite the state
		// names, while Campfire and Outside keep the ones set in the inspector.
		if (LightingType != 0)
		{
			switch (LightingType)
			{
			case LightingManager.LightingEffectType.Torch:
				FixedLightingValue = LightingManager.Instance.TorchEffectLighting;
				OnStateName = "lit";
				OffStateName = string.Empty;
				break;
			case LightingManager.LightingEffectType.Candle:
				FixedLightingValue = LightingManager.Instance.CandleEffectLighting;
				OnStateName = "lit";
				OffStateName = "unlit";
				break;
			case LightingManager.LightingEffectType.Campfire:
				FixedLightingValue = LightingManager.Instance.CampFireEffectLighting;
				break;
			case LightingManager.LightingEffectType.Outside:
				FixedLightingValue = LightingManager.Instance.OutsideEffectLighting;
				break;
			}
		}
		base.DoStart();
	}

	protected override void DoDestroy()
	{
		base.DoDestroy();
		// Takes away the light if the item is destroyed while still lit.
		if (LightSourceActive)
		{
			LightingManager.Instance.UpdateRoomLighting(-FixedLightingValue, -1f);
		}
	}

	/// <summary>
	/// Entering OnStateName adds the light once; entering OffStateName (any other state when it is
	/// empty) takes it away once.
	/// </summary>
	public override void OnStateChanged(ItemState oldState, ItemState newState)
	{
		// Example: a Torch going from "lit" to "burnt" loses its light because OffStateName is
		// empty, but a Candle going from "lit" to "burnt" stays lit until it reaches "unlit".
		string state = ((ObjectState)newState).ID;
		if (state == OnStateName && !LightSourceActive)
		{
			LightSourceActive = true;
			LightingManager.Instance.UpdateRoomLighting(FixedLightingValue, -1f);
		}
		else if (state != OnStateName && LightSourceActive && (OffStateName == string.Empty || state == OffStateName))
		{
			LightSourceActive = false;
			LightingManager.Instance.UpdateRoomLighting(-FixedLightingValue, -1f);
		}
	}
}
public class TemporaryLighting : PacBase
{
	public float TimeDelay;

	public int LightValue = 10;

	public float LightDuration = 2f;

	public bool CurrentSceneOnly = true;

	protected override void DoStart()
	{
		base.DoStart();
		// The value, duration and scene flag are handed to the manager; this component does not
		// take the light away itself.
		if (TimeDelay > 0f)
		{
			StartCoroutine(DelayRoutine());
		}
		else
		{
			LightingManager.Instance.AddTemporaryLight(LightValue, LightDuration, CurrentSceneOnly);
		}
	}

	private IEnumerator DelayRoutine()
	{
		yield return new WaitForSeconds(TimeDelay);
		LightingManager.Instance.AddTemporaryLight(LightValue, LightDuration, CurrentSceneOnly);
	}
}
public class UITorchUpdateLighting : ItemStateChangedListener
{
	private string m_currentState;

	protected override void DoStart()
	{
		base.DoStart();
		PAC.EventSystem.EventManager.Instance.Subscribe<TurnCountChanged>(onTurnCountUpdated);
	}

	protected override void DoDestroy()
	{
		base.DoDestroy();
		PAC.EventSystem.EventManager.Instance.Unsubscribe<TurnCountChanged>(onTurnCountUpdated);
	}

	private void onTurnCountUpdated(TurnCountChanged theEvent)
	{
		// While lit, every turn change refreshes the use count from the saved data.
		if (m_currentState == "lit" || m_currentState == "lit_magic")
		{
			UpdateLighting();
		}
	}

	public override void OnStateChanged(ItemState oldState, ItemState newState)
	{
		m_currentState = ((ObjectState)newState).ID;
		// "unlit" and "burnt" reset the count to 0; any other state reads the saved count.
		if (((ObjectState)newState).ID == "unlit" || ((ObjectState)newState).ID == "burnt")
		{
			LightingManager.Instance.SetUITorchUseCount(0);
		}
		else
		{
			UpdateLighting();
		}
	}

	private void UpdateLighting()
	{
		// Always reads the saved record "torch_1", whichever item this component is attached to.
		ItemInstance savedItemData = SaveSystem.Instance.GetSavedItemData("torch_1");
		LightingManager.Instance.SetUITorchUseCount(savedItemData.UseCount);
	}
}
public class WarlockEyesLight : MonoBehaviour
{
	public float TimeDelay;

	public int LightValue = 10;

	private bool m_lightOn;

	private Camera m_sceneCamera;

	private BleachBypass m_bleachBypass;

	private void Awake()
	{
		// Takes the first camera named "SceneCamera"; if there is none, m_sceneCamera stays null.
		Camera[] allCameras = Camera.allCameras;
		foreach (Camera camera in allCameras)
		{
			if (camera.name == "SceneCamera")
			{
				m_sceneCamera = camera;
				break;
			}
		}
	}

	private void Start()
	{
		if (m_bleachBypass == null)
		{
			m_bleachBypass = new BleachBypass(m_sceneCamera, 0f);
			m_bleachBypass.Amount = 0f;
		}
		StartCoroutine(LightRoutine());
	}

	private void OnDestroy()
	{
		StopAllCoroutines();
		if (m_lightOn)
		{
			LightingManager.Instance.ForceRoomLightingEnd(TimeDelay);
		}
		if (m_bleachBypass != null)
		{
			m_bleachBypass.Deactivate();
			m_bleachBypass = null;
		}
	}

	private IEnumerator LightRoutine()
	{
		m_bleachBypass.Activate();
		m_lightOn = true;
		LightingManager.Instance.ForceRoomLightingStart(LightValue, TimeDelay);
		// TimeDelay serves here as the length of each bleach fade, not as a wait: lighting is
		// forced, the bleach fades in, and the routine waits out the animation before ending the
		// lighting and fading out.
		yield return StartCoroutine(Bleach(0f, 1f, TimeDelay));
		while (animation != null && animation.isPlaying)
		{
			yield return null;
		}
		LightingManager.Instance.ForceRoomLightingEnd(TimeDelay);
		m_lightOn = false;
		yield return StartCoroutine(Bleach(1f, 0f, TimeDelay));
	}

	private IEnumerator Bleach(float startValue, float endValue, float duration)
	{
		if (duration == 0f)
		{
			SetBleachAmount(endValue);
		}
		else
		{
			float startTime = Time.time;
			float timeElapsed = 0f;
			// The final pass computes an elapsed time of at least duration, and Lerp clamps t to
			// 1, so the end value is always applied.
			while (timeElapsed < duration)
			{
				timeElapsed = Time.time - startTime;
				SetBleachAmount(Mathf.Lerp(startValue, endValue, timeElapsed / duration));
				yield return null;
			}
		}
	}

	private void SetBleachAmount(float value)
	{
		m_bleachBypass.Amount = value;
		// Assigning Amount alone does not push the value; Update is called after it.
		m_bleachBypass.Update();
	}
}
