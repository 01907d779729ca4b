/*
 * Builds the shop page once, on Awake. For each skin item it instantiates a skin panel under
 * parentObject and fills it. After every second skin it inserts a title panel for the next title
 * item. Example with 5 skins: skin, skin, title 0, skin, skin, title 1, skin. titleData needs at
 * least skinData.Count / 2 entries, using integer division.
 */
using UnityEngine;

public class GladiatorShopSetter : MonoBehaviour
{
    public MainLevelSetter levelSetter;
    public InventorySetter inventorySetter;
    public Transform parentObject;
    public ShopData shopData;
    public GameObject shopDisplayer_Skin;
    public GameObject shopDisplayer_Title;
    public GameObject splitter;

    private GameObject temp;
    private int titleCounter;
    private int counter;

    private void Awake()
    {
        titleCounter = 0;
        counter = 0;
        for (var i = 0; i < shopData.skinData.Count; i++)
        {
            temp = Instantiate(this.shopDisplayer_Skin, parentObject);
            temp.GetComponent<ShopDisplayer_Skin>().SetDisplayer(shopData.skinData[i], splitter, levelSetter, inventorySetter);
            counter++;
            if (counter == 2)
            {
                temp = Instantiate(this.shopDisplayer_Title, parentObject);
                temp.GetComponent<ShopDisplayer_Title>().SetDisplayer(shopData.titleData[titleCounter], splitter, levelSetter, inventorySetter);
                titleCounter++;
                counter = 0;
            }
        }
    }
}
