/*
 * A component whose Start and Update methods do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
