/*
 * Snapshots and restores a transform's local position, scale and rotation, plus the optional
 * sprite renderer's sprite, colour and enabled flag and the optional collider's enabled flag. Set
 * records the current state and SetDefault writes it back. Set must run first, or the restore
 * applies the fields' type defaults, such as zero scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatorTransform : MonoBehaviour
{

    /// <summary>
    /// Optional; when null, Set and SetDefault skip the collider.
    /// </summary>
    public Collider2D objeCollider;
    /// <summary>
    /// Optional; when null, the sprite, colour and renderer enabled flag are neither recorded nor
    /// restored.
    /// </summary>
    public SpriteRenderer objeSpriteRenderer;

    [ReadOnly]
    public Vector3 defaultPosition;
    [ReadOnly]
    public Vector3 defaultScale;
    [ReadOnly]
    public Quaternion defaultRotation;
    [ReadOnly]
    public Color defaultColor;
    [ReadOnly]
    public Sprite defaultSprite;
    [ReadOnly]
    public bool defaultSpriteRendererEnabled;
    [ReadOnly]
    public bool defaultColliderEnabled;

    public void Set()
    {
        defaultPosition = transform.localPosition;
        defaultScale = transform.localScale;
        defaultRotation = transform.localRotation;
        if(objeSpriteRenderer != null)
        {
            defaultSpriteRendererEnabled = objeSpriteRenderer.enabled;
            defaultSprite = objeSpriteRenderer.sprite;
            defaultColor = objeSpriteRenderer.color;
        }
        if(objeCollider != null)
        {
            defaultColliderEnabled = objeCollider.enabled;
        }
    }

    public void SetDefault()
    {
        transform.localPosition = defaultPosition;
        transform.localScale = defaultScale;
        transform.localRotation = defaultRotation;
        if(objeSpriteRenderer != null)
        {
            objeSpriteRenderer.color = defaultColor;
            objeSpriteRenderer.enabled = defaultSpriteRendererEnabled;
            objeSpriteRenderer.sprite = defaultSprite;
        }
        if(objeCollider != null)
        {
            objeCollider.enabled = defaultColliderEnabled;
        }
    }

}
