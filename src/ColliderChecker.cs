/*
 * Filters 2D trigger enter and exit events on this object by a list of tags, and re-raises
 * matching ones as events that carry the other object and its tag.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ColliderChecker : MonoBehaviour
{
    [SerializeField] public List<string> tags;
    public delegate void OnTriggerEnter(GameObject go, string tag);
    public event OnTriggerEnter EOnTriggerEnter;
    public delegate void OnTriggerExit(GameObject go, string tag);
    public event OnTriggerExit EOnTriggerExit;
    void OnTriggerEnter2D(Collider2D col)
    {
        // The event fires once per matching entry, so a tag listed twice raises it twice; with no
        // subscriber nothing happens.
        for(int i = 0; i < tags.Count; i++)
        {
            if(col.gameObject.CompareTag(tags[i]))
                if(EOnTriggerEnter != null)
                    EOnTriggerEnter(col.gameObject,col.gameObject.tag);
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        for(int i = 0; i < tags.Count; i++)
        {
            if(col.gameObject.CompareTag(tags[i]))
                if(EOnTriggerExit != null)
                    EOnTriggerExit(col.gameObject,col.gameObject.tag);
        }
    }
}
