/*
 * Turns the listed 2D colliders on when this component is enabled, and off when it is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColliderEnabler : MonoBehaviour
{
    public List<Collider2D> colliders;
    void OnEnable()
    {
        for(int i = 0; i < colliders.Count; i++)
            colliders[i].enabled = true;
    }
    void OnDisable()
    {
        for(int i = 0; i < colliders.Count; i++)
            colliders[i].enabled = false;
    }
}
