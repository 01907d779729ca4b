/*
 * Fills the wardrobe with a displayer for each owned skin of skinType that is not already shown,
 * so calling OnSetWardrobe again only adds newly owned skins.
 */
using UnityEngine;

public class WardrobeSetter : MonoBehaviour
{
    public InventorySetter inventorySetter;
    public StringVariable skinType;
    public GameObject parentObject;
    public GameObject skinShower;
    public GameObject splitter;
    bool skinFound;
    WardrobeSkinDisplayer displayer;
    WardrobeSkinDisplayer[] displayers;
    public void OnSetWardrobe()
    {
        // Existing displayers are gathered once per call, and by default only active children are
        // found. A skin counts as shown when a displayer holds the same Skin reference.
        displayers = parentObject.GetComponentsInChildren<WardrobeSkinDisplayer>();
        for(int i = 0; i < inventorySetter.inventory.skinRoots.Count; i++){
            if(inventorySetter.inventory.skinRoots[i].type == skinType){
                for(int k = 0; k < inventorySetter.inventory.skinRoots[i].skins.Count; k++){
                    skinFound = false;
                    for(int l = 0; l < displayers.Length; l++){
                        if(inventorySetter.inventory.skinRoots[i].skins[k] == displayers[l].skin){
                            skinFound = true;
                            break;
                        }
                    }
                    if(!skinFound){
                        GameObject obje = Instantiate(skinShower, parentObject.transform);
                        displayer = obje.GetComponent<WardrobeSkinDisplayer>();
                        displayer.Set(inventorySetter.inventory.skinRoots[i].skins[k]);
                    }
                }
            }
        }
    }
}
