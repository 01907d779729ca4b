/*
 * Writes currentList to currentShopPath as one HashData, countables first and then skins, each
 * stored as its type value and idNo. A new HashData is built on each call, so only the current
 * list is written.
 */
using UnityEngine;

public class ShopListStorer : ShopIO
{
    public void StoreList()
    {
        shopData = new HashData();
        
        for (int i = 0; i < currentList.countableData.Count; i++)
        {
            shopData.typeAndNames.Add(new TypeAndName(currentList.countableData[i].type.value,
                currentList.countableData[i].idNo));
        }

        for (int i = 0; i < currentList.skinData.Count; i++)
        {
            shopData.typeAndNames.Add(new TypeAndName(currentList.skinData[i].type.value,
                currentList.skinData[i].idNo));
        }

        IOUtils.FileIO.WriteData(currentShopPath, shopData);
    }
}
