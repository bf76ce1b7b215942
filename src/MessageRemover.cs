/*
 * Moves a text message upward and fades it every 0.01 s of unscaled time, then destroys its object
 * once alpha reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageRemover : MonoBehaviour
{
    public float moveUpRate;

    public float alphaRate;

    public Text text;

    void Start()
    {
        StartCoroutine(FloatUpAndGone());
    }

    IEnumerator FloatUpAndGone()
    {
        while (text.color.a > 0.0f)
        {
            // Each tick adds moveUpRate times 0.01, so the rate is roughly units per second;
            // building a new Vector3 from x and y sets z to 0.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + (moveUpRate * .01f));
            text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a - (alphaRate * .01f));

            yield return new WaitForSecondsRealtime(0.01f);
        }

        Destroy(gameObject);
    }
}
