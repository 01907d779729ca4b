/*
 * Shows the chased element's level as text and the element itself as a sprite. Its own counter
 * starts at 1, adds one on each level-up event and goes back to 1 on respawn, in step with the
 * setter's resets. The sprite is chosen when the setter selects an element.
 */
using IOUtils;
using UnityEngine;
using TMPro;

public class ElementLevelUI : MonoBehaviour
{
    public ElementLevelSetter_SingleChase elementLevelSetter;
    public SpriteRenderer elementColor;
    public StringVariable earth;
    public StringVariable fire;
    public StringVariable water;
    public StringVariable wind;
    public StringVariable normal;
    public Sprite earthSprite;
    public Sprite fireSprite;
    public Sprite waterSprite;
    public Sprite windSprite;
    public Sprite normalSprite;

    public Player player;
    public TextMeshPro textMesh;
    [ReadOnly] public int level;
    void Awake()
    {
        elementLevelSetter.EOnElementLevelUp += OnElementLevelUp;
        elementLevelSetter.EOnElementSelected += OnElementSelected;
        player.EOnSpawn += OnPlayerRespawn;
        level = 1;
        SetLevelText(level);
    }
    public void OnElementLevelUp()
    {
        SetLevelText(level+=1);
    }
    public void OnPlayerRespawn(Spawnable spawnable)
    {
        level = 1;
        SetLevelText(level);
    }
    /// <summary>
    /// Element names are matched by asset; a name that matches none of the five leaves the sprite
    /// unchanged.
    /// </summary>
    public void OnElementSelected(StringVariable elementName)
    {
        if(elementName == earth)
        {
            elementColor.sprite = earthSprite;
        }
        if(elementName == fire)
        {
            elementColor.sprite = fireSprite;
        }
        if(elementName == water)
        {
            elementColor.sprite = waterSprite;
        }
        if(elementName == wind)
        {
            elementColor.sprite = windSprite;
        }
        else if(elementName == normal)
        {
            elementColor.sprite = normalSprite;
        }
    }
    public void SetLevelText(int no)
    {
        textMesh.text = no.ToString();
    }
}
