/*
 * Shows the staff's essence objects as its player picks elements. Set subscribes to the player's
 * ElementLevelSetter_SingleChase, and each selection is compared with the four element assets,
 * switching on the essence that matches.
 */
using UnityEngine;

public class StaffEssenceActivator : MonoBehaviour
{
    [ReadOnly]public Player player;

    public StringVariable earthElement;
    public StringVariable fireElement;
    public StringVariable waterElement;
    public StringVariable windElement;

    public GameObject earthEssence;
    public GameObject fireEssence;
    public GameObject waterEssence;
    public GameObject windEssence;

    public void Set(Player player)
    {
        this.player = player;
        player.GetComponent<ElementLevelSetter_SingleChase>().EOnElementSelected += OnElementChoosed;
    }

    public void OnElementChoosed(StringVariable elementType)
    {
        // Essences are only switched on here, so picking a second element leaves the first one's
        // essence active; an element that matches none does nothing.
        if(elementType == earthElement)
        {
            earthEssence.SetActive(true);
        }

        if (elementType == fireElement)
        {
            fireEssence.SetActive(true);
        }

        if (elementType == waterElement)
        {
            waterEssence.SetActive(true);
        }

        if (elementType == windElement)
        {
            windEssence.SetActive(true);
        }
    }
}
