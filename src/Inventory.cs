/*
 * Defines the inventory asset as four lists, with skins grouped into SkinRoot entries, each keyed
 * by a type variable and holding a current skin.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "IOUtils/Data/Inventory")]
public class Inventory : ScriptableObject 
{
    public List<CountableUser> countables;   
    public List<SkinRoot> skinRoots;    
    public List<Title> titles;   
    public List<WeaponData> weapons;
}
[System.Serializable]
public class SkinRoot
{
    public StringVariable type;
    public Skin current;
    public List<Skin> skins;

    public SkinRoot(StringVariable type)
    {
        this.type = type;
        skins = new List<Skin>();
    }
}
