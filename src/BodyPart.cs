/*
 * Sprite part of a character whose look is replaced from a SkinPart asset.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour
{
    public StringVariable parent;
    public StringVariable type;//wpn,body, etc... this is not unique fpr same parent parts.

    public StringVariable partType;

    SpriteRenderer sr;

    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    public void SetBodySkin(SkinPart skinPart)
    {
        // With no SpriteRenderer found in Awake, the skin is ignored.
        if(sr == null)
        {
            return;
        }
        sr.color = skinPart.color;
        sr.sprite = skinPart.sprite;
        // The scale is always overwritten: Y becomes -1 to mirror the sprite, or all axes are
        // reset to 1.
        if (skinPart.reflectAgaintsY)
        {
            transform.localScale=new Vector3(1f,-1f,1f);
        }
        else
        {
            transform.localScale=new Vector3(1f,1f,1f);
        }
    }
}
