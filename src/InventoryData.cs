/*
 * Asset holding the countables and skin roots that CollectableManager searches for skins.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName ="IOUtils/Data/InventoryData")]
public class InventoryData : ScriptableObject
{
    public List<Countable> countables;
    public List<SkinRoot> skinRoots;
}
