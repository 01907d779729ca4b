/*
 * Builds the shop screen from currentList. Each call destroys the previous displayers and
 * splitters, then instantiates one displayer and one splitter per item under parentObject: skins
 * first, then titles, then countables. Each displayer receives its item, its splitter and the
 * level and inventory setters. The created objects are tracked in two lists so that the next call
 * can remove them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopSetter : MonoBehaviour
{
    public MainLevelSetter levelSetter;
    public InventorySetter inventorySetter;
    public GameObject parentObject;
    public GameObject shopDisplayer_Skin;
    public GameObject shopDisplayer_Countable;
    public GameObject shopDisplayer_Title;
    public GameObject splitter;

    public ShopData currentList;

    public List<GameObject> displayers;
    public List<GameObject> splitters;

    GameObject obje;
    GameObject splitterObje;
    ShopDisplayer_Skin skinDisplayer;
    ShopDisplayer_Countable countableDisplayer;
    ShopDisplayer_Title titleDisplayer;
    void Awake()
    {
        // Awake empties the skin and countable lists of the ShopData asset, so they must be filled
        // before SetShop shows anything from them; titleData is kept as it is.
        currentList.skinData = new List<ShopItem_Skin>();
        currentList.countableData = new List<ShopItem_Countable>();
        displayers = new List<GameObject>();
        splitters = new List<GameObject>();
    }
    public void SetShop()
    {
        ClearEnviorement();

        for(int i = 0; i < currentList.skinData.Count; i++){
            obje = Instantiate(shopDisplayer_Skin, parentObject.transform);
            displayers.Add(obje);
            splitterObje = Instantiate(splitter,parentObject.transform);
            splitters.Add(splitterObje);
            skinDisplayer = obje.GetComponent<ShopDisplayer_Skin>();
            skinDisplayer.SetDisplayer(currentList.skinData[i],splitterObje,levelSetter,inventorySetter);
        }
        for(int i = 0; i < currentList.titleData.Count; i++){
            obje = Instantiate(shopDisplayer_Title, parentObject.transform);
            displayers.Add(obje);
            splitterObje = Instantiate(splitter,parentObject.transform);
            splitters.Add(splitterObje);
            titleDisplayer = obje.GetComponent<ShopDisplayer_Title>();
            titleDisplayer.SetDisplayer(currentList.titleData[i],splitterObje,levelSetter,inventorySetter);
        }
        for(int i = 0; i < currentList.countableData.Count; i++){
            obje = Instantiate(shopDisplayer_Countable, parentObject.transform);
            displayers.Add(obje);
            splitterObje = Instantiate(splitter,parentObject.transform);
            splitters.Add(splitterObje);
            countableDisplayer = obje.GetComponent<ShopDisplayer_Countable>();
            countableDisplayer.SetDisplayer(currentList.countableData[i],splitterObje,levelSetter,inventorySetter);
        }
    }    
    /// <summary>
    /// Destroy takes effect at the end of the frame, and the lists are cleared so the next build
    /// starts from an empty set.
    /// </summary>
    public void ClearEnviorement()
    {
        for(int i = 0; i < displayers.Count; i++){
            Destroy(displayers[i]);
        }
        for(int i = 0; i < splitters.Count; i++){
            Destroy(splitters[i]);
        }
        displayers.Clear();
        splitters.Clear();
    }
}
