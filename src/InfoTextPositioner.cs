/*
 * When the profile setter reports an attached title, moves the info texts to posWithTitle. The
 * subscription is made in Awake, so only later events count.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoTextPositioner : MonoBehaviour
{
    public PlayerProfileSetter playerProfileSetter;
    public Transform infoTexts;
    
    public Vector3 posWithTitle;
    private void Awake()
    {
        playerProfileSetter.EOnTitleAttached += OnTitleAttached;
    }

    private void OnTitleAttached()
    {
        infoTexts.transform.localPosition = posWithTitle;
        
    }
}
