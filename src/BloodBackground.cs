/*
 * Stretches each child blood sprite across the screen width and keeps them all hidden until the
 * "player-death" message. On death it shows them, then over two seconds slides the whole object up
 * to half the screen height and stretches it vertically to 1.2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BloodBackground : MonoBehaviour
{
    List<SpriteRenderer> sprites;

    void Start()
    {
        Vector2 screenSize = UICamera.getSize();

        sprites = new List<SpriteRenderer>();
        // Passing true also collects renderers on inactive children, so every sprite is scaled and
        // hidden here, not only the active ones.
        SpriteRenderer[] children = GetComponentsInChildren<SpriteRenderer>(true);
        foreach (SpriteRenderer child in children)
        {
            sprites.Add(child);
            Rect spriteSize = child.sprite.rect;

            float width = spriteSize.width;

            // Uses the sprite's pixel rect width; with a screen width of 20 and a rect width of
            // 10, the X scale becomes 2.
            float scaling = ( screenSize.x ) / width;
            child.transform.localScale = new Vector3(scaling, 1f, 1f);
        }

        setVisibility(false);

        MessagePasser.subscribe("player-death", doDeath);
    }

    void setVisibility(bool visible)
    {
        foreach (Renderer sprite in sprites)
        {
            sprite.enabled = visible;
        }
    }

    public void doDeath(string message, Hashtable messageArgs)
    {
        setVisibility(true);
        Vector2 screenSize = UICamera.getSize();
        Hashtable iTweenParams = new Hashtable();
        iTweenParams["position"] = Vector3.up * screenSize.y / 2f;
        iTweenParams["time"] = 2;
        iTweenParams["easetype"] = iTween.EaseType.easeInOutQuad;

        iTween.MoveTo(gameObject, iTweenParams);
        // Only Y grows; X is set back to 1, and the children keep their own width scaling.
        iTween.ScaleTo(gameObject, new Vector3(1f, 1.2f, 1f), 2f);
    }
}
