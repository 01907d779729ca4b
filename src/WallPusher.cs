/*
 * Starts and stops a Rigidbody2D moving at a fixed velocity, whose z is dropped.
 */
using UnityEngine;

public class WallPusher : MonoBehaviour
{
    public Vector3 pushSpeed;
    public Rigidbody2D rgbd;

    public void StartPush()
    {
        rgbd.velocity = pushSpeed;
    }

    public void StopPush()
    {
        rgbd.velocity = Vector3.zero;
    }
}
