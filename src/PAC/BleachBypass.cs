using UnityEngine;

public class BleachBypass
{
    public BleachBypass(Camera camera, float amount) { }
    public float Amount { get; set; }
    public void Activate() { }
    public void Deactivate() { }
    public void Update() { }
}
