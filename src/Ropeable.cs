using UnityEngine;

/// <summary>
/// Holds no state or logic, and Start and Update are empty.
/// </summary>
public class Ropeable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
