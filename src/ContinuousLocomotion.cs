using UnityEngine;

public class ContinuousLocomotion : MonoBehaviour
{
    public Locomotor motor;

    // Start is called before the first frame update
    void Start()
    {
        if(motor == null)
        {
            motor = GetComponentInParent<Locomotor>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Only pushes at a timeScale of exactly 1, so a pause or slow motion stops the push.
        if (Time.timeScale == 1) { motor.Forward(); }
    }
}
