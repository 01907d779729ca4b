/*
 * Serializable record holding a DropData with the integers maxDropCount and rate; DropThrower
 * reads only its dropData.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemDropData
{
    public int maxDropCount;

    [Tooltip("Lode'da kullanılan versiyonu için gerekli PlayerTypes üsttekini kullanıyor")]
    public int rate;
    public DropData dropData;
}
