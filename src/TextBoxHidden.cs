/*
 * Text-box state that, when activated, tweens its GameObject to HiddenY over speed seconds,
 * keeping the current x and z.
 */
using UnityEngine;

public class TextBoxHidden : TextBoxState
{
    public float HiddenY = 0;    
	void Start () 
	{
	}

    public override void SetActive(float speed)
    {
        base.SetActive(speed);
        TweenPosition.Begin(this.gameObject, speed, new Vector3(this.transform.position.x, this.HiddenY, this.transform.position.z));
    }

    public override void SetInactive(float speed)
    {
        base.SetInactive(speed);
    }
}
