/*
 * Stretches its sprite to fill the main camera's view on Start. The world view height is twice
 * orthographicSize, and the width follows the screen aspect.
 */
using UnityEngine;

public class sprite_rescale : MonoBehaviour
{

    void Start()
    {
        ResizeSpriteToScreen(gameObject, Camera.main, 1, 1);
    }

    private void ResizeSpriteToScreen(GameObject theSprite, Camera theCamera, int fitToScreenWidth, int fitToScreenHeight)
    {
        SpriteRenderer sprite = theSprite.GetComponent<SpriteRenderer>();

        // Scale is reset to 1 first, so the sprite bounds read below are unscaled.
        theSprite.transform.localScale = new Vector3(1, 1, 1);

        float width = sprite.sprite.bounds.size.x;
        float height = sprite.sprite.bounds.size.y;

        float worldScreenHeight = (float)(theCamera.orthographicSize * 2.0);
        // E.g. orthographicSize 5 on a 1080×1920 screen gives a height of 10 and a width of 5.625.
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        if (fitToScreenWidth != 0)
        {
            // A divisor of 1 fills the full width, and 2 would fill half. A Vector2 assigned to
            // localScale sets z to 0.
            Vector2 newScale = new Vector2(worldScreenWidth / width / fitToScreenWidth, theSprite.transform.localScale.y);

            theSprite.transform.localScale = newScale;
        }

        if (fitToScreenHeight != 0)
        {
            Vector2 newScale = new Vector2(theSprite.transform.localScale.x, worldScreenHeight / height / fitToScreenHeight);

            theSprite.transform.localScale = newScale;
        }
    }
}
