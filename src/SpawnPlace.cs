using UnityEngine;

using System;

[Serializable]
public class SpawnPlace
{
    public GameObject place;

    /// <summary>
    /// bir önceki spawn'a göre ne kadar daha yüksek pozitifte ise
    /// </summary>

    [Tooltip("Rate ilk elemana göre artarak gitmesi lazım")]
    public float spawnRate;
}
