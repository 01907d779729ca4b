/*
 * Shows one dice reward cell and flashes its color image. A skin is shown at 100 by 100 with no
 * count; a countable is shown at 40 by 40 with an "x" count label. The dark color is read from the
 * image on Awake and restored by Dark and on disable. Bright with a time highlights the cell and
 * schedules Dark through Invoke; the one-argument Bright stays lit.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiceItemDisplayer : MonoBehaviour
{
    public DiceItem_Skin skinItem;
    public DiceItem_Countable countableItem;

    public Image itemImage;
    public Text itemCount;
    public Image colorImage;
    Color darkColor;

    Vector2 skinSize = new Vector2(100, 100);
    Vector2 materialSize = new Vector2(40, 40);

    public void SetSkin(DiceItem_Skin skin)
    {
        itemImage.sprite = skin.skin.skinBirdviewImage;
        itemImage.rectTransform.sizeDelta = skinSize;
        itemCount.text = string.Empty;
    }

    public void SetCountable(DiceItem_Countable countable)
    {
        itemImage.sprite = countable.countable.sprite;
        itemImage.rectTransform.sizeDelta = materialSize;
        itemCount.text = "x" +countable.countable.count;
    }

    private void Awake()
    {
        darkColor = colorImage.color;
    }

    private void OnDisable()
    {
        colorImage.color = darkColor;
    }

    public void Bright(Color brightColor, float time)
    {
        colorImage.color = brightColor;
        Invoke("Dark", time);
    }

    public void Bright(Color brightColor)
    {
        colorImage.color = brightColor;
    }

    public void Dark()
    {
        colorImage.color = darkColor;
    }
}
