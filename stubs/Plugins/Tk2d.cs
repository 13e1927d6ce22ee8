// Small working replacement for 2D Toolkit's tk2dSprite, written from its callers here: keeps the colour it is given.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
}
