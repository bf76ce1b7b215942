/*
 * Draws a LinkableStat as a row of block images, one block for each amountPerBlock of the stat's
 * maximum. Setup reads the maximum, sizes the blocks and builds them. Update then reads the
 * current value every frame, and DisplayStat spreads it over the blocks as image fill. The blocks
 * are rebuilt only in Setup, so it must run again after the maximum changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectBarDisplay : MonoBehaviour, StatDisplayer
{
    [Header("Target")]
    public GameObject linkObject;
    /// <summary>
    /// Taken from linkObject in Setup when linkObject is set; otherwise the value it already holds
    /// is used.
    /// </summary>
    public LinkableStat linkTarget;
    public int linkId;

    [Header("Bar Elements")]
    public GameObject displayBlock;
    public RectTransform displayContainer;
    public bool stretchBlock;
    public bool compressBlock;
    public float containerWidth;
    public float amountPerBlock;

    [Header("Auto-Calculated")]
    public float blockCount;
    public float blockWidth;

    private List<GameObject> displayedObjects = new List<GameObject>();

    void Start()
    {
        Setup();
    }

    public void Setup()
    {
        if (linkObject != null)
            linkTarget = linkObject.GetComponent<LinkableStat>();

        if (linkTarget == null)
        {
            Debug.Log(gameObject + " has no link target!");
            return;
        }

        // Example: a max of 100 at 25 per block gives 4 blocks. A max of 110 gives 4.4, rounded up
        // to the 5 blocks that the loop below builds.
        blockCount = Mathf.Ceil(linkTarget.GetMaxStat(linkId) / amountPerBlock);

        // Stretching splits the container evenly: containerWidth 200 and 4 blocks give 50 each.
        if (stretchBlock)
            blockWidth = containerWidth / blockCount;
        else
            blockWidth = displayBlock.GetComponent<RectTransform>().sizeDelta.x;

        // Compressing only ever shrinks: 4 blocks of 60 need 240, more than a container of 200, so
        // width becomes 50.
        if (compressBlock && (blockCount * blockWidth) > containerWidth)
            blockWidth = containerWidth / blockCount;

        SetupObjects();
    }

    void SetupObjects()
    {
        // Old blocks are destroyed first, so repeated Setup calls do not stack extra rows.
        ResetDisplay();

        if (displayBlock != null && displayContainer != null)
        {
            for (int i = 0; i < blockCount; i++)
            {
                GameObject newBlock = Instantiate(displayBlock, displayContainer);
                newBlock.GetComponent<RectTransform>().sizeDelta = new Vector2(blockWidth, newBlock.GetComponent<RectTransform>().sizeDelta.y);
                // Blocks sit left to right from x 0, each blockWidth after the last.
                newBlock.GetComponent<RectTransform>().anchoredPosition = new Vector2(i * blockWidth, 0.0f);
                displayedObjects.Add(newBlock);
            }
        }
    }

    public void ResetDisplay()
    {
        foreach (GameObject go in displayedObjects)
        {
            Destroy(go);
        }

        displayedObjects = new List<GameObject>();
    }

    public void DisplayStat(float value)
    {
        if (displayBlock != null && displayContainer != null)
        {
            float remainingValue = value;

            for (int i = 0; i < displayedObjects.Count; i++)
            {
                // Each block takes the next amountPerBlock of the value, and fillAmount clamps to
                // 0..1. With 25 per block, a value of 60 fills blocks as 1, 1, 0.4, then empty.
                // Every block prefab needs a TargetImage component.
                displayedObjects[i].GetComponent<TargetImage>().target.fillAmount = remainingValue / amountPerBlock;
                remainingValue -= amountPerBlock;
            }
        } else
        {
            Debug.LogError("Bar Display " + gameObject.name + " cannot display");
        }
    }

    void Update()
    {
        if (linkTarget != null)
            DisplayStat(linkTarget.GetStat(linkId));
    }
}
