/*
 * Moves the object along its own right and forward axes from joystick input at moveSpeed units per
 * second; normalizing means any nonzero deflection moves at full speed.
 */
using UnityEngine;

public class PlayerExample : MonoBehaviour
{
    // Player moves itself by using a Joystick
    public float moveSpeed;

    public Joystick joystick;

    private void Update()
    {
        Vector3 direction = (transform.right * joystick.Horizontal + transform.forward * joystick.Vertical).normalized;

        transform.Translate(direction * moveSpeed * Time.deltaTime, Space.World);
    }
}
