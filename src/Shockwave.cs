/*
 * Grows a sprite from zero scale toward maxSize while fading it out, adding enlargeSpeed to the
 * scale each second.
 */
using UnityEngine;

public class Shockwave : MonoBehaviour
{
    public SpriteRenderer spr;

    public float maxSize = 3.0f;
    public float enlargeSpeed = 0.1f;

    void Start()
    {
        transform.localScale = new Vector2(0.0f, 0.0f);
        spr = GetComponent<SpriteRenderer>();
        spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, 1.0f);
    }

    void Update()
    {
        float scale = transform.localScale.x;

        if (scale < maxSize)
        {
            transform.localScale = new Vector2(scale + enlargeSpeed * Time.deltaTime, scale + enlargeSpeed * Time.deltaTime);
            // Alpha falls by enlargeSpeed/maxSize per second, so it reaches zero about when the
            // scale reaches maxSize: 3 units at 0.1 per second both take 30 s.
            spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, spr.color.a - (enlargeSpeed / maxSize) * Time.deltaTime);
        }
    }
}
