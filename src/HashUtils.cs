/*
 * A component whose Start and Update are empty, so it does nothing each frame.
 */
using UnityEngine;

public class HashUtils : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
