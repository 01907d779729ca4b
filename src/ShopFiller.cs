/*
 * Rebuilds the shop's item lists from saved id data. FillShopList reads HashData from
 * currentShopPath when that file exists. For each type-and-name entry, it finds the first item in
 * allShopData whose idNo equals the name, among countables or skins depending on the type. It
 * appends that item to currentList and finally raises onShopListLoaded.
 */
using UnityEngine;
using IOUtils;

public class ShopFiller : ShopIO
{
    public ShopData allShopData;
    public GameEvent onShopListLoaded;
    public StringVariable countableType;
    public StringVariable skinType;

    public void FillShopList()
    {
        SetHashLists();
        FillData();
    }

    private void SetHashLists()
    {
        // With no file, shopData keeps whatever it held before.
        if (FileIO.Exists(currentShopPath))
        {
            shopData = (HashData)FileIO.ReadData(currentShopPath);
        }
    }

    private void FillData()
    {
        // Entries of any other type, and names with no matching item, add nothing; items are
        // appended to whatever currentList already holds.
        for (var i = 0; i < shopData.typeAndNames.Count; i++)
        {
            if (shopData.typeAndNames[i].type == countableType.value)
            {
                for (var j = 0; j < allShopData.countableData.Count; j++)
                {
                    if (allShopData.countableData[j].idNo == shopData.typeAndNames[i].name)
                    {
                        currentList.countableData.Add(allShopData.countableData[j]);
                        break;
                    }
                }
            }
            else if (shopData.typeAndNames[i].type == skinType.value)
            {
                for (var j = 0; j < allShopData.skinData.Count; j++)
                {
                    if (allShopData.skinData[j].idNo == shopData.typeAndNames[i].name)
                    {
                        currentList.skinData.Add(allShopData.skinData[j]);
                        break;
                    }
                }
            }
        }

        onShopListLoaded.Raise();
    }
}
