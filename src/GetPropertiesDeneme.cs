/*
 * Holds an IntVariable marked KeepValueOnTest and a list of IntVariables; Start is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetPropertiesDeneme : MonoBehaviour
{
    [KeepValueOnTest]
    public IntVariable deneme;

    public List<IntVariable> list;

    void Start()
    {
    } 
}
