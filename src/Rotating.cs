using UnityEngine;

public class Rotating : MonoBehaviour
{
    public Transform target;

    void Update()
    { /* Sol ve sağı belirlemek için */
        Vector3 vectorTargetToZero = target.position - transform.position;
        Vector3 forward = transform.forward;

        // The angle from forward to the target direction, signed about world up. Within ±5 degrees
        // counts as forward.
        float angle = Vector3.SignedAngle(forward, vectorTargetToZero, Vector3.up);
        if (angle < -5)
        {
            Debug.Log("turn left");
        }
        else if (angle > 5)
        {
            Debug.Log("turn right");
        }
        else
        {
            Debug.Log("forward : " + forward);
        }
    }
}
