/*
 * A component that defines no behavior in its Start or Update methods.
 */
using UnityEngine;

public class SpawnPlaceShower : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
