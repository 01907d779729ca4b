/*
 * Start and Update are empty, so this component does nothing at runtime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public class Mine : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
