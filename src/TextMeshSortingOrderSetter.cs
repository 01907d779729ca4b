/*
 * On Start, moves this object's renderer to the named sorting layer at order 105.
 */
using UnityEngine;

public class TextMeshSortingOrderSetter : MonoBehaviour
{
    public string layerToPushTo;

    private void Start()
    {
        GetComponent<Renderer>().sortingLayerName = layerToPushTo;
        GetComponent<Renderer>().sortingOrder = 105;
    }
}
