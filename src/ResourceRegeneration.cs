using UnityEngine;

public class ResourceRegeneration : MonoBehaviour
{
    public UnitResource target;
    public float regenRate; //per second

    // Start is called before the first frame update
    void Start()
    {
        if(target == null) { target = GetComponent<UnitResource>(); }
        if (target == null) { Debug.LogWarning("Regenerator not attached to resource!"); }
    }

    // Update is called once per frame
    void Update()
    {
        // deltaTime makes the rate per second. For example, 2 at 60 fps adds about 0.033 each
        // frame. The gain is capped at maxAmount.
        target.GainResource(regenRate * Time.deltaTime);   
    }
}
