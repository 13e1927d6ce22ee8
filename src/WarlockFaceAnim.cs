/*
 * Runs the warlock's scripted taunts. Each trigger name registered in DoStart maps to a coroutine.
 * That coroutine starts StartStuff, which turns on the lights and the bleach effect, sets a
 * half-open eye blend and fades the face in after 2s. It then plays a voice clip whose spectrum
 * tints the eyes every frame and schedules squint blends at fixed times. Finally it calls
 * EndStuff, which hides the face, releases the lighting, swaps particle effects and destroys the
 * object 6s later. EndStuff ends the sampling loop by clearing m_playingClip, and DoDestroy uses
 * m_lightOn and m_bleachBypass to clean up mid-taunt.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WarlockFaceAnim : PAC.Animation.PacAnimation
{
	public GameObject FaceSprites;
	public GameObject StartEffects;
	public GameObject EndEffects;
	public Animation EyeAnimations;
	public tk2dSprite EyeSprite;
	/// <summary>
	/// Starting eye tint; DoSoundStuff adds HighlightColor, scaled by voice intensity, on top of it
	/// each frame.
	/// </summary>
	public Color BaseEyeColor = new Color(0.5f,0,0,1);
	public Color HighlightColor = Color.white;
	
	/// <summary>
	/// True between LightsOn and LightsOff, so DoDestroy releases the forced room lighting only if
	/// a taunt is cut short.
	/// </summary>
	private bool m_lightOn = false;
	private int m_lightValue = 100;
	private float m_lightFadeDuration = 3;
	private Camera m_sceneCamera;
	private BleachBypass m_bleachBypass;
	/// <summary>
	/// Set by DoSoundStuff once the clip starts; EndStuff clears it, which ends the sampling loop.
	/// </summary>
	private bool m_playingClip = false;
	private float m_voiceIntensity;
	
	protected override void DoAwake()
	{
		base.DoAwake();
		// If several cameras share the name, the last one wins; if none match, m_sceneCamera stays
		// null and is passed to BleachBypass as such.
		foreach (Camera cam in Camera.allCameras)
		{
			if (cam.name == "SceneCamera")
				m_sceneCamera = cam;
		}
	}
	
	protected override void DoStart()
	{
		base.DoStart();
		
		//hide the face
		foreach (FadingSprite sprite in FaceSprites.GetComponentsInChildren<FadingSprite>())
		{
			// The face starts fully transparent, so ShowFace's fade-in begins from invisible.
			sprite.Alpha = 0;
		}
		
		AddFunction("warlock_taunt_1", Taunt1);
		AddFunction("warlock_taunt_2", Taunt2);
		AddFunction("warlock_taunt_3", Taunt3);
		AddFunction("warlock_taunt_4", Taunt4);
		AddFunction("warlock_taunt_5", Taunt5);
		AddFunction("game_over", GameOver);
	}
	
	protected override void DoDestroy()
	{
		base.DoDestroy();
		// Coroutines are stopped first so that no pending EndStuff or Bleach step runs after the
		// bleach effect is cleared below.
		StopAllCoroutines();
		if (m_lightOn)
			LightingManager.Instance.ForceRoomLightingEnd(m_lightFadeDuration);
		if (m_bleachBypass != null)
		{
			m_bleachBypass.Deactivate();
			m_bleachBypass = null;
		}
	}
	
	public override void Stop ()
	{
		// Returns at once, so calling Stop leaves running taunt coroutines going.
		return;
	}
		
	/// <summary>
	/// Every squint change is started at once as its own coroutine with a delay counted from now,
	/// so the offsets are absolute rather than cumulative. For example, the 14s entry blends to 0.4
	/// over 0.5s fourteen seconds after the trigger.
	/// </summary>
	protected IEnumerator Taunt1()
	{	
		StartCoroutine(StartStuff());
		PAC.Sound.SoundManager.Instance.Play("talimar_taunt_1_sfx");
		StartCoroutine(DoSoundStuff("talimar_taunt_1"));
		// A zero delay with zero blend time sets the first pose at the start.
		StartCoroutine(SetSquintiness(0.75f,0,0));
		StartCoroutine(SetSquintiness(0.4f,3.5f,1.5f));
		StartCoroutine(SetSquintiness(0.5f,5,2));
		StartCoroutine(SetSquintiness(0.75f,11,2));
		StartCoroutine(SetSquintiness(0.4f,14,0.5f));
		StartCoroutine(SetSquintiness(0.75f,17.5f,2.5f));
		StartCoroutine(SetSquintiness(0.25f,20.6f,0.35f));
		// EndStuff runs at 21s; the last wait only keeps this coroutine alive 2s longer.
		yield return new WaitForSeconds(21f);
		EndStuff();
		yield return new WaitForSeconds(2f);
	}
	
	protected IEnumerator Taunt2()
	{
		StartCoroutine(StartStuff());
		PAC.Sound.SoundManager.Instance.Play("talimar_taunt_2_sfx");
		StartCoroutine(DoSoundStuff("talimar_taunt_2"));
		StartCoroutine(SetSquintiness(0.75f,0,0));
		StartCoroutine(SetSquintiness(0.5f,6.75f,0.25f));
		StartCoroutine(SetSquintiness(0.4f,12,0.25f));
		StartCoroutine(SetSquintiness(0.65f,16.5f,2.5f));
		StartCoroutine(SetSquintiness(0.3f,19.95f,0.35f));
		yield return new WaitForSeconds(20.5f);
		EndStuff ();
		yield return new WaitForSeconds(2f);
	}
	
	protected IEnumerator Taunt3()
	{
		StartCoroutine(StartStuff());
		PAC.Sound.SoundManager.Instance.Play("talimar_taunt_3_sfx");
		StartCoroutine(DoSoundStuff("talimar_taunt_3"));
		// There is no zero-delay entry here, so the eyes keep StartStuff's 0.5/0.5 blend until
		// 5.75s.
		StartCoroutine(SetSquintiness(0.65f,5.75f,0.5f));
		StartCoroutine(SetSquintiness(0.55f,6.85f,2));
		StartCoroutine(SetSquintiness(0.35f,9.9f,1));
		StartCoroutine(SetSquintiness(0.5f,13.5f,1));
		StartCoroutine(SetSquintiness(0.3f,18.25f,0.5f));
		StartCoroutine(SetSquintiness(0.5f,19,3));
		yield return new WaitForSeconds(23f);
		EndStuff ();
		yield return new WaitForSeconds(2f);
	}
	
	protected IEnumerator Taunt4()
	{
		StartCoroutine(StartStuff());
		PAC.Sound.SoundManager.Instance.Play("talimar_taunt_4_sfx");
		StartCoroutine(DoSoundStuff("talimar_taunt_4"));
		StartCoroutine(SetSquintiness(0.3f,0,0));
		StartCoroutine(SetSquintiness(0.5f,5.75f,0.5f));
		StartCoroutine(SetSquintiness(0.3f,15.9f,0.5f));
		StartCoroutine(SetSquintiness(0.5f,17.5f,1));
		StartCoroutine(SetSquintiness(0.85f,22.5f,1));
		yield return new WaitForSeconds(23.5f);
		EndStuff ();
		yield return new WaitForSeconds(2f);
	}
	
	protected IEnumerator Taunt5()
	{
		StartCoroutine(StartStuff());
		PAC.Sound.SoundManager.Instance.Play("talimar_taunt_5_sfx");
		StartCoroutine(DoSoundStuff("talimar_taunt_5"));
		StartCoroutine(SetSquintiness(0.3f,0,0));
		StartCoroutine(SetSquintiness(0.5f,3.5f,1));
		StartCoroutine(SetSquintiness(0.25f,12.9f,0.25f));
		StartCoroutine(SetSquintiness(0.5f,14.25f,1));
		StartCoroutine(SetSquintiness(0.25f,19.5f,1));
		StartCoroutine(SetSquintiness(0.4f,21,0.5f));
		yield return new WaitForSeconds(27f);
		EndStuff ();
		yield return new WaitForSeconds(2f);
	}
	
	/// <summary>
	/// GameOver never calls EndStuff, so the face, the lights and the sound loop stay on until the
	/// object is destroyed.
	/// </summary>
	protected IEnumerator GameOver()
	{
		StartCoroutine(StartStuff());
		PAC.Sound.SoundManager.Instance.Play("eyes_appear");
		yield return new WaitForSeconds(3f);		
		StartCoroutine(DoSoundStuff("warlock_laugh"));
		
	}
	
	protected IEnumerator StartStuff()
	{
		//animate opening eyes
		LightsOn ();
		EyeAnimations["WarlockEyesWide"].enabled = true;
		// Equal weights put the eyes midway between wide and narrow until a SetSquintiness blend
		// runs.
		EyeAnimations["WarlockEyesWide"].weight = 0.5f;
		EyeAnimations["WarlockEyesNarrow"].enabled = true;
		EyeAnimations["WarlockEyesNarrow"].weight = 0.5f;
		yield return new WaitForSeconds(2f);

		ShowFace ();
	}
	
	//stop doing eye sparkles and flashy make-skeletons-vanish-shit
	private void EndStuff()
	{
		HideFace ();
		LightsOff ();
		EnableParticles(StartEffects, false);
		EnableParticles(EndEffects, true);
		m_playingClip = false;
		// The 6s delay outlasts the 1s face fade and the 3s light fade; by then LightsOff has
		// cleared m_lightOn, so DoDestroy only deactivates the bleach effect.
		Destroy(this.gameObject, 6);
	}
	
	//loading the clip takes a while, so handle this in the background
	protected IEnumerator DoSoundStuff(string clipID)
	{
		// Unity's GetSpectrumData needs a power-of-two buffer of at least 64 samples.
		float[] spectrum = new float[64];
		PAC.Sound.ISoundClip clip = PAC.Sound.SoundManager.Instance.GetOrLoadClip(clipID);
		AudioSource audioSource = clip.Source;
		List<float> recentIntensity = new List<float>();
		clip.Play();
		m_playingClip = true;
		yield return new WaitForSeconds(2f);
		while (m_playingClip)
		{
			// While the flag is set but the clip is not playing, the loop idles each frame and
			// leaves the last eye color.
			if ( clip.isPlaying )
			{
				//just checking every 64 hertz is a little too finicky
				//let's go ahead and look for a peak across the spectrum
				float highestValue = 0;
				audioSource.GetSpectrumData(spectrum, 0, FFTWindow.BlackmanHarris);
				foreach (float val in spectrum)
				{
					if (val>highestValue)
						highestValue = val;
				}
				
				//sqrt it because it's funny when they're low
				//(I'm not 100% positive that I understand this data
				//in the first place, but it seems to be working.)
				//divide by 0.5f because that seems to place
				//it close to 1 when testing
				float intensity = Mathf.Sqrt(highestValue)/0.5f;
				recentIntensity.Add(intensity);
				//keep the last few readings
				//to consider when applying squintiness
				if (recentIntensity.Count > 5)
					recentIntensity.RemoveAt(0);				
				m_voiceIntensity = recentIntensity.Average();
				
				//fade in the colored eyes based on current intensity
				EyeSprite.color = BaseEyeColor + m_voiceIntensity*HighlightColor;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	private void LightsOn()
	{
		
		if (m_bleachBypass == null)
			m_bleachBypass = new BleachBypass(m_sceneCamera,0);
		m_bleachBypass.Activate();
		
		
		m_lightOn = true;
		LightingManager.Instance.ForceRoomLightingStart(m_lightValue, m_lightFadeDuration);
		// The bleach ramps from 0 to 1 over the same 3s as the room lighting fade.
		StartCoroutine(Bleach (0,1,m_lightFadeDuration));
	}
		
	private void LightsOff()
	{
		LightingManager.Instance.ForceRoomLightingEnd(m_lightFadeDuration);
		m_lightOn = false;
		StartCoroutine(Bleach (1,0,m_lightFadeDuration));
	}
	
	private IEnumerator Bleach(float startValue, float endValue, float duration)
	{
		// A zero duration jumps straight to the end value, which also avoids dividing by zero
		// below.
		if (duration == 0)
		{
			SetBleachAmount(endValue);
		}
		else
		{
			float startTime = Time.time;
			float timeElapsed = 0f;
			
			// Mathf.Lerp clamps t, so the final pass, where timeElapsed has reached duration,
			// lands exactly on endValue; at 1.5s of 3s the amount is 0.5.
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
		m_bleachBypass.Update();
	}
	
	private void ShowFace()
	{
		foreach (FadingSprite sprite in FaceSprites.GetComponentsInChildren<FadingSprite>())
		{
			sprite.FadeIn(1.0f);
		}
	}
	
	private void HideFace()
	{
		foreach (FadingSprite sprite in FaceSprites.GetComponentsInChildren<FadingSprite>())
		{
			sprite.FadeOut(1.0f);
		}
	}
	
	//blend wide/narrow eyes
	private IEnumerator SetSquintiness(float squintiness, float startDelay, float blendTime)
	{
		// The narrow clip gets the squint and the wide clip its complement, so the weights sum to
		// 1: 0.75 gives narrow 0.75 and wide 0.25.
		yield return new WaitForSeconds(startDelay);
		EyeAnimations.Blend ("WarlockEyesNarrow", squintiness, blendTime);
		EyeAnimations.Blend ("WarlockEyesWide", 1.0f-squintiness, blendTime);
	}
	
	private void EnableParticles(GameObject container, bool enable)
	{
		// For each child system, emission is toggled along with Play or Stop.
		ParticleSystem[] partSyss = container.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem sys in partSyss)
		{
			sys.enableEmission = enable;
			if (enable)
				sys.Play();
			else
				sys.Stop();
		}
	}
}
