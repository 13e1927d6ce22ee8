/*
 * Makes clickability follow the collider: with no collider it reads false. Setting true moves the
 * object to layer 8 unless it is on 10, and setting false moves it to layer 2.
 */
using UnityEngine;

public class UIGraphic : PAC.Main.ItemGraphic
{
    public override bool isClickable
    {
        get
        {
            if (collider == null)
                return false;
            return collider.enabled;
        }
        set
        {
            if(this.collider != null)
                this.collider.enabled = value;

            if (value)
            {
                if (this.gameObject.layer != 10)
                    this.gameObject.layer = 8;
            }
            else
            {
                this.gameObject.layer = 2;
            }
        }
    }

}
