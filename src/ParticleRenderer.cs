/*
 * Composites particles over the frame. A shared hidden camera renders only the Particles layer at
 * reduced size into a temporary texture, which the composite shader receives as _Comp.
 */
using UnityEngine;

public class ParticleRenderer : MonoBehaviour
{
	private Shader m_compShader;

	private Shader m_depthGrayScaleShader;

	private Material m_compMat;

	public int DownSampleFactor = 10;

	private void Awake()
	{
		m_compShader = Shader.Find("Custom/ParticleComposite");
		m_compMat = new Material(m_compShader);
	}

	private void OnDestroy()
	{
		Destroy(m_compMat);
	}

	private void OnRenderImage(RenderTexture src, RenderTexture dst)
	{
		// Example: at 1920x1080 with factor 10 the particle pass is 192x108. The factor must be
		// positive.
		RenderTexture temporary = RenderTexture.GetTemporary(Screen.width / DownSampleFactor, Screen.height / DownSampleFactor, 0);
		Camera camera = PostProcessHelper.Instance.GetCamera();
		camera.cullingMask = 1 << LayerMask.NameToLayer("Particles");
		camera.clearFlags = CameraClearFlags.Color;
		camera.backgroundColor = Color.black;
		camera.targetTexture = temporary;
		camera.Render();
		m_compMat.SetTexture("_Comp", temporary);
		Graphics.Blit(src, dst, m_compMat);
		// The temporary texture is released only after the blit has read it.
		RenderTexture.ReleaseTemporary(temporary);
	}
}
/// <summary>
/// Holds one shared off-screen camera for the whole program. It is created lazily, kept across
/// scene loads, and left disabled so it renders only when Render is called.
/// </summary>
public class PostProcessHelper
{
	private static PostProcessHelper m_instance = new PostProcessHelper();

	private Camera m_ppCam;

	public static PostProcessHelper Instance
	{
		get
		{
			return m_instance;
		}
	}

	public Camera GetCamera()
	{
		if (m_ppCam == null)
		{
			GameObject gameObject = new GameObject("PostProcessCam");
			Object.DontDestroyOnLoad(gameObject);
			m_ppCam = gameObject.AddComponent<Camera>();
			m_ppCam.orthographic = true;
			m_ppCam.orthographicSize = 4.5f;
			m_ppCam.transform.position = new Vector3(0f, 0f, -11f);
			m_ppCam.cullingMask = 0;
			m_ppCam.enabled = false;
		}
		return m_ppCam;
	}
}
