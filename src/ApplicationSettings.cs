/*
 * Asks for a 60 frames-per-second target as soon as this component awakes.
 */
using UnityEngine;

public class ApplicationSettings : MonoBehaviour
{
    private void Awake()
    {
        Application.targetFrameRate = 60;
    }
}
