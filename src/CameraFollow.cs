/*
 * Eases this object toward the target's position plus offset on each physics step. The goal's Y is
 * either pinned to yPos or clamped between lowerYLimit and upperYLimit. With dontGoBack set, the
 * camera moves only while the goal's X is beyond the furthest position it has reached, so it never
 * pans back left.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target; //the object to follow

    public Vector3 offset; // offset value

    public float smoothing = 5f; // smoothness value

    public bool staticYPos;
    public float yPos;

    public bool limitedYPos;
    public float upperYLimit;
    public float lowerYLimit;

    public float screenSize;
    public float stableYPos;

    public Vector3 maxPosition;

    public bool dontGoBack;

    void Start()
    {
    }

    void FixedUpdate()
    {
        if (target == null) return;

        // fix to target character's position with offset value
        Vector3 targetCamPos = target.position + offset;

        if (staticYPos)
            targetCamPos.y = yPos;
        else
        {
            if (limitedYPos)
            {
                if (targetCamPos.y > upperYLimit)
                    targetCamPos.y = upperYLimit;

                if (targetCamPos.y < lowerYLimit)
                    targetCamPos.y = lowerYLimit;
            }
        }

        // maxPosition takes the camera's position after each forward step, so with dontGoBack on,
        // a goal at or left of that X leaves the camera still.
        if (targetCamPos.x > maxPosition.x && dontGoBack)
        {
            // Lerp factor example: smoothing 5 with a 0.02 s step closes a tenth of the remaining
            // gap each step.
            transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.fixedDeltaTime);
            maxPosition = transform.position;
        } else
        {
            if (!dontGoBack)
                transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.fixedDeltaTime);
        }
    }
}
