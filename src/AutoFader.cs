/*
 * Waits waitTime seconds of unscaled time, then fades the canvas group's alpha from 1 to 0 over
 * about dissapearTime seconds, so it still runs when Time.timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoFader : MonoBehaviour
{
    public CanvasGroup grp;

    public float waitTime;
    public float dissapearTime;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        yield return new WaitForSecondsRealtime(waitTime);

        float t = 0.0f;
        while (t < 1.0f)
        {
            grp.alpha = (1.0f - t);

            // Example: dissapearTime 2 adds 0.005 per 0.01 s tick, which is about 200 ticks.
            t += 0.01f / dissapearTime;

            yield return new WaitForSecondsRealtime(0.01f);
        }

        grp.alpha = 0.0f;
    }
}
