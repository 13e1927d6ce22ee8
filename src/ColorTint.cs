/*
 * Two full-screen image effects that redraw the camera image through a material. ColorTint passes
 * its Tint colour to a material built from an assigned shader. DarknessMask passes RoomLight to a
 * darkness material and fades that value by coroutine whenever a lighting-level event arrives.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ColorTint : MonoBehaviour
{
	public Color Tint = Color.white;

	private Material m_tintMat;

	[HideInInspector]
	public Shader shader;

	/// <summary>
	/// The material is created on first use, so shader must be assigned before the first rendered
	/// frame.
	/// </summary>
	private Material Mat
	{
		get
		{
			if (m_tintMat == null)
			{
				m_tintMat = new Material(shader);
			}
			return m_tintMat;
		}
	}

	public void OnRenderImage(RenderTexture source, RenderTexture dest)
	{
		Mat.SetColor("_TintColor", Tint);
		Graphics.Blit(source, dest, Mat);
	}
}
public class DarknessMask : MonoBehaviour
{
	private Material m_darkness;

	public float RoomLight = 0.5f;

	public float FadeDuration = 0.5f;

	private void Awake()
	{
		Shader shader = Shader.Find("Custom/DarknessMask");
		m_darkness = new Material(shader);
	}

	private void Start()
	{
		PAC.EventSystem.EventManager.Instance.Subscribe<PAC.Main.Events.LightingLevelChangedEvent>(OnLightingLevelChanged);
	}

	private void OnLightingLevelChanged(PAC.Main.Events.LightingLevelChangedEvent e)
	{
		float num = e.FadeDuration;
		// A negative duration in the event means "use this component's default".
		if (num < 0f)
		{
			num = FadeDuration;
		}
		if (e.RoomLightingLevel >= LightingManager.Instance.EffectStartPoint)
		{
			FadeLighting(1f, num);
		}
		else
		{
			// Example with EffectStartPoint 10: level 5 gives 0.5, and level 0 gives 0, which is
			// clamped up to 0.03 so the mask never goes fully black.
			FadeLighting(Mathf.Clamp((float)e.RoomLightingLevel / (float)LightingManager.Instance.EffectStartPoint, 0.03f, 100f), num);
		}
	}

	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		m_darkness.SetFloat("_RoomLight", RoomLight);
		Graphics.Blit(source, destination, m_darkness);
	}

	private void OnDestroy()
	{
		PAC.EventSystem.EventManager.Instance.Unsubscribe<PAC.Main.Events.LightingLevelChangedEvent>(OnLightingLevelChanged);
	}

	private void FadeLighting(float endValue, float duration)
	{
		endValue = Mathf.Clamp(endValue, 0f, 1f);
		// Cancels any fade still running, so only one routine writes RoomLight at a time.
		StopAllCoroutines();
		StartCoroutine(FadeRoutine(endValue, duration));
	}

	private System.Collections.IEnumerator FadeRoutine(float endValue, float duration)
	{
		if (duration == 0f)
		{
			RoomLight = endValue;
			yield break;
		}
		float startTime = Time.time;
		float startValue = RoomLight;
		// Mathf.Lerp clamps t to 1, so once duration has passed RoomLight equals endValue exactly
		// and the loop ends.
		while (RoomLight != endValue)
		{
			RoomLight = Mathf.Lerp(startValue, endValue, (Time.time - startTime) / duration);
			yield return null;
		}
	}
}
