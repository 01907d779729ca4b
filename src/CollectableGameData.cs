/*
 * Asset that groups every countable, skin root, title and weapon definition, one list per kind.
 */
using System.Collections.Generic;
using UnityEngine;



[CreateAssetMenu(menuName = "IOUtils/Data/CollectableGameData")]
public class CollectableGameData : ScriptableObject
{
    public List<Countable> countables;
    public List<SkinRoot> skinRoots;
    public List<Title> titles;
    public List<WeaponData> weapons;
}
