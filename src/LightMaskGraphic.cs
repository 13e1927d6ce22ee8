/*
 * An item graphic that is never clickable and does nothing on clicks; enabling and alpha changes
 * only switch visibility.
 */
using PAC.Main;
using PAC.Save;
using UnityEngine;

public class LightMaskGraphic : ItemGraphic
{
	public override bool isClickable
	{
		get{ return false; }
		// Writes are ignored, so isClickable stays false.
		set{}
	}
	
	public override void OnClick()
	{
	}
	
	public override void Enable( bool enable, float duration )
	{
		isVisible = enable;
	}

	public override void OnDoubleClick()
	{
	}
	
	public override void SetAlpha( float alpha, float fadeDuration, bool? makeClickable = null )
	{
		// Zero or negative alpha hides it and any positive alpha shows it; the fade duration is
		// ignored.
		if ( alpha <= 0 )
		{
			isVisible = false;
		}
		else 
		{
			isVisible = true;
		}
	}

}
