/*
 * Asset with a type tag, listing the part prefabs that BodyPartAttacher clones onto a body.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Player/BodyPart")]
public class BodyPartData : ScriptableObject
{
    public StringVariable type;
    public List<GameObject> parts;

}
