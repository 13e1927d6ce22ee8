using UnityEngine;

public class TextBoxState : UnityEngine.MonoBehaviour
{
    public virtual void SetActive(float speed) { }
    public virtual void SetInactive(float speed) { }
}
