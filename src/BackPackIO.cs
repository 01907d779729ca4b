/*
 * Shared fields for the backpack loader and saver: the backpack, its save path and the serialized
 * counts.
 */
using UnityEngine;

public class BackPackIO : MonoBehaviour
{
    public BackPackInterface backPackInterface;
    public string backPackPath;

    [ReadOnly] public TypeAndCountData countableData;
}
