using UnityEngine;

/// <summary>
/// One state of the text box (hidden, maximised): the box switches its states through SetActive/SetInactive.
/// </summary>
public class TextBoxState : UnityEngine.MonoBehaviour
{
    public bool IsActive { get; private set; }

    public virtual void SetActive(float speed)
    {
        IsActive = true;
    }

    public virtual void SetInactive(float speed)
    {
        IsActive = false;
    }
}
