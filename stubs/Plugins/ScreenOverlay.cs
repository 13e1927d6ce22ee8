// Small working replacement for the ScreenOverlay image effect, written from its callers here: keeps its intensity, draws nothing.
using UnityEngine;

public class ScreenOverlay : MonoBehaviour
{
    public float intensity = 1f;
}
