/*
 * Plain serializable copy of the three shop item lists, each started empty by the constructor.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class ShopData_Serializable 
{
    public List<ShopItem_Skin> skins;
    public List<ShopItem_Countable> countables;
    public List<ShopItem_Title> titles;

    public ShopData_Serializable()
    {
        skins = new List<ShopItem_Skin>();
        countables = new List<ShopItem_Countable>();
        titles = new List<ShopItem_Title>();
    }
}
