/*
 * A MonoBehaviour whose Start and Update bodies are empty, so it does nothing.
 */
using UnityEngine;


public class AILogic_GetCurrentDirection : MonoBehaviour
{
    private void Start()
    {
        
    }
    void Update()
    {
        
    }
}
