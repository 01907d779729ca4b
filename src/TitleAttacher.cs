/*
 * Once the profile setter reports that wearables are attached, instantiates the profile's title
 * prefab under titleParent at the parent's position, but only if a title is set; each event adds
 * another instance.
 */
using UnityEngine;

public class TitleAttacher : MonoBehaviour
{
    public PlayerProfileSetter profileSetter;
    public Transform titleParent;

    GameObject temp;

    private void Awake()
    {
        profileSetter.EOnWearablesAttached += CreateTitle;
    }

    public void CreateTitle()
    {
        if(profileSetter.playerProfile.title != null)
        {
            temp = Instantiate(profileSetter.playerProfile.title.titleObject, titleParent);
            temp.transform.position = titleParent.transform.position;
        }
    }
}
