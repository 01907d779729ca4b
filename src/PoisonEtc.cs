/*
 * Serializable pairing of a PoisonType with an integer immuner count.
 */
using UnityEngine;

[System.Serializable]
public class PoisonEtc
{
    public PoisonType poisonType;
    public int immuner;
}
