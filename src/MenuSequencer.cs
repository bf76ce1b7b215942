/*
 * Fades groups of canvas elements in and out in a staggered order. Each MenuSequence holds its
 * groups, alpha range and duration. MenuSequenceDisplayer starts each sequence's fade coroutine in
 * list order and waits that sequence's startNext before starting the next, so fades can overlap.
 * All waits use unscaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One step of a menu animation: canvas groups that share a single alpha, faded between startAlpha
/// and endAlpha over time seconds.
/// </summary>
[System.Serializable]
public class MenuSequence
{
    public List<CanvasGroup> cGroups;

    public float endAlpha = 1.0f;

    public float startAlpha;
    public float currentAlpha;

    public float time;

    /// <summary>
    /// Seconds after this sequence starts before the next one starts; this delay does not wait for
    /// the fade to finish.
    /// </summary>
    public float startNext;

    public void Reset(bool reverse)
    {
        if (!reverse)
        {
            foreach (CanvasGroup cg in cGroups)
            {
                cg.alpha = this.startAlpha;
            }
        } else
        {
            foreach (CanvasGroup cg in cGroups)
            {
                cg.alpha = this.endAlpha;
            }
        }
    }

    public void SetAlpha(float alpha)
    {
        currentAlpha = alpha;

        foreach (CanvasGroup g in cGroups)
            g.alpha = currentAlpha;
    }
}

public class MenuSequenceDisplayer : MonoBehaviour
{
    public List<MenuSequence> sequences;

    public float fadeStep;

    public bool startOnStart;

    void Start()
    {
        if (startOnStart)
        {
            Open();
        }
    }

    public void Open()
    {
        foreach (MenuSequence m in sequences)
            m.Reset(false);

        // Resetting first keeps sequences that have not yet started at startAlpha until their
        // turn.
        StartCoroutine(BeginSequences());
    }

    public IEnumerator BeginSequences()
    {
        foreach (MenuSequence s in sequences)
        {
            StartCoroutine(SequenceCoroutine(s));

            yield return new WaitForSecondsRealtime(s.startNext);
        }
    }

    public IEnumerator EndSequences()
    {
        foreach (MenuSequence s in sequences)
        {
            StartCoroutine(SequenceCoroutineReverse(s));

            yield return new WaitForSecondsRealtime(s.startNext);
        }
    }

    public IEnumerator SequenceCoroutine(MenuSequence seq)
    {
        float t = 0.0f;

        seq.currentAlpha = seq.startAlpha;

        // Steps while t is below time, then ends exactly at endAlpha.
        while (t < seq.time)
        {
            seq.SetAlpha(Mathf.Lerp(seq.startAlpha, seq.endAlpha, t / seq.time));

            // fadeStep is both the time added and the real wait, so it must be above zero for the
            // loop to end. Example: time 1 and fadeStep 0.25 with alpha 0 to 1 give 0, 0.25, 0.5,
            // 0.75, then 1.
            t += fadeStep;

            yield return new WaitForSecondsRealtime(fadeStep);
        }
        seq.SetAlpha(seq.endAlpha);
    }

    //Does the oposite of above, for the closing animation
    public IEnumerator SequenceCoroutineReverse(MenuSequence seq)
    {
        float t = 0.0f;

        seq.currentAlpha = seq.endAlpha;

        while (t < seq.time)
        {
            seq.SetAlpha(Mathf.Lerp(seq.endAlpha, seq.startAlpha, t / seq.time));

            t += fadeStep;

            yield return new WaitForSecondsRealtime(fadeStep);
        }
        seq.SetAlpha(seq.startAlpha);
    }

    /// <summary>
    /// No reset happens here, so each group jumps to endAlpha on its turn before fading to
    /// startAlpha.
    /// </summary>
    public void Close()
    {
        StartCoroutine(EndSequences());
    }
}
