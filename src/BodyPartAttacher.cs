/*
 * Clones each part prefab from bodyPartData under every BodyPart in the body whose partType value
 * equals the prefab's parent value, then raises EOnBodyPartsAttached.
 */
using UnityEngine;

public class BodyPartAttacher : MonoBehaviour
{
    public delegate void DOnBodyPartsAttached();
    public event DOnBodyPartsAttached EOnBodyPartsAttached;

    [ReadOnly]
    public BodyPartData bodyPartData;

    [ReadOnly]
    public GameObject body;


    public void AttachBodyPart()
    {
        BodyPart[] parentBodyParts = body.GetComponentsInChildren<BodyPart>();
        for (int i = 0; i < bodyPartData.parts.Count; i++)
        {
            for (int j = 0; j < parentBodyParts.Length; j++)
            {
                // Every prefab must carry a BodyPart, and a prefab that matches several body parts
                // is cloned once per match.
                if(parentBodyParts[j].partType.value == bodyPartData.parts[i].GetComponent<BodyPart>().parent.value)
                {
                    Instantiate(bodyPartData.parts[i], parentBodyParts[j].transform);
                }
            }
        }
        // The event is invoked without a null check, so a handler must be subscribed first.
        EOnBodyPartsAttached();
    }

}
