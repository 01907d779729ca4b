/*
 * Sprite and colour for one body part slot; BodyPart.SetBodySkin applies them and mirrors on Y
 * when reflectAgaintsY is set.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/SkinUtils/SkinPart")]
public class SkinPart : ScriptableObject
{
    public StringVariable parent;
    public StringVariable type;//wpn,body, etc... this is not unique fpr same parent parts.

    public StringVariable partType;

    public Sprite sprite;
    public Color color;

    public bool reflectAgaintsY;
}
