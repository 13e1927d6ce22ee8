/*
 * Switches a UISprite to AlternateSpriteName when the saved difficulty matches Difficulty,
 * comparing both in lower case. It destroys itself if no UISprite is attached.
 */
using UnityEngine;

public class ChangeSpriteOnDifficulty : MonoBehaviour 
{
    private UISprite sprite;
	private bool inAlternateMode = false;

    public string Difficulty = string.Empty;
    public string AlternateSpriteName = string.Empty;
    private string originalSpriteName = string.Empty;

    public void Awake()
    {
        sprite = this.GetComponent<UISprite>();
        if(sprite == null)
        {
            Destroy(this);
            return;
        }
        Difficulty = Difficulty.ToLower();

        originalSpriteName = sprite.spriteName;

        CheckDifficulty();
    }

    private void CheckDifficulty()
    {
        // This only runs from Awake, while the flag is still false. A match therefore shows the
        // alternate sprite, and no match keeps the original.
        if(PAC.Save.SaveSystem.Instance.Data.Difficulty.ToLower() == Difficulty && inAlternateMode == false)
        {
            sprite.spriteName = AlternateSpriteName;
            sprite.MakePixelPerfect();
			inAlternateMode = true;
        }
        else if (inAlternateMode == true)
        {
            sprite.spriteName = originalSpriteName;
            sprite.MakePixelPerfect();
			inAlternateMode = false;
        }
    }
}
