using UnityEngine;

/// <summary>Bleach bypass on the camera, of strength Amount.</summary>
public class BleachBypass : PAC.PostProcess.CameraEffect
{
    public BleachBypass(Camera camera, float amount) : base(camera, amount, 0f) { }

    public float Amount
    {
        get { return m_amount; }
        set { m_amount = value; }
    }
}
