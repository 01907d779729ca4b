using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The wardrobe: owned skins and titles to wear, the player's images moved aside while it is open;
/// the worn title on the menu; the name field and the element buttons.
/// </summary>
public partial class GameScene
{
    public GameObject wardrobe;
    public WardrobeSetter bodyWardrobe, weaponWardrobe;
    public TitleSetterUI titleSetter;
    public TitleShower titleShower;
    public NameChanger nameChanger;
    public ElementButtonPointer elementPointer;
    public HumanElementProfile humanElementProfile;

    private void BuildWardrobe()
    {
        GameObject menu = menuStage.gameObject;

        Button open = Child(menu, "OpenWardrobe", typeof(RectTransform)).AddComponent<Button>();
        wardrobe = Child(menu, "Wardrobe", typeof(RectTransform));
        wardrobe.SetActive(false);
        Button close = Child(wardrobe, "CloseWardrobe", typeof(RectTransform)).AddComponent<Button>();
        open.onClick.AddPersistentListener((UnityAction)(() => wardrobe.SetActive(true)));
        close.onClick.AddPersistentListener((UnityAction)(() => wardrobe.SetActive(false)));

        bodyWardrobe = SkinList(content.bodyType, "BodySkins");
        weaponWardrobe = SkinList(content.weaponType, "WeaponSkins");

        titleSetter = wardrobe.AddComponent<TitleSetterUI>();
        titleSetter.inventorySetter = inventorySetter;
        titleSetter.parentObject = Child(wardrobe, "Titles", typeof(RectTransform));
        titleSetter.rooterObject = Child(titleSetter.parentObject, "NoTitles", typeof(RectTransform));
        titleSetter.rooterObject.AddComponent<TextMeshProUGUI>().text = "No titles yet";
        titleSetter.titleDisplayerObje = TitleRow();

        // The lists are filled when the wardrobe opens, and again on a new skin or title while it
        // is open: its listeners live on it, as the setters see only the entries of an open list.
        foreach (WardrobeSetter setter in new[] { bodyWardrobe, weaponWardrobe })
        {
            open.onClick.AddPersistentListener((UnityAction)setter.OnSetWardrobe);
            ListenWhileOpen(refreshSkins, setter.OnSetWardrobe);
        }
        open.onClick.AddPersistentListener((UnityAction)titleSetter.OnSetTitlePart);
        ListenWhileOpen(titleAdded, titleSetter.OnSetTitlePart);

        foreach (ImageTypes image in skinChanger.imageTypes)
        {
            EditorPositioner positioner = image.image.gameObject.AddComponent<EditorPositioner>();
            positioner.objeTransform = image.image.transform;
            positioner.menuPos = image.image.transform.position;
            positioner.wardrobePos = positioner.menuPos + new Vector3(-400f, 0f, 0f);
            open.onClick.AddPersistentListener((UnityAction)positioner.OnWardrobeScene);
            close.onClick.AddPersistentListener((UnityAction)positioner.OnMenuScene);
        }

        titleShower = Child(menu, "WornTitle", typeof(RectTransform)).AddComponent<TitleShower>();
        Listen(titleChanged, titleShower.OnTitleChanged);

        BuildNameAndElement(menu);
    }

    private WardrobeSetter SkinList(StringVariable skinType, string name)
    {
        WardrobeSetter setter = wardrobe.AddComponent<WardrobeSetter>();
        setter.inventorySetter = inventorySetter;
        setter.skinType = skinType;
        setter.parentObject = Child(wardrobe, name, typeof(RectTransform));
        setter.skinShower = SkinRow();
        return setter;
    }

    /// <summary>A wardrobe entry prefab for one skin, kept outside the scene.</summary>
    private GameObject SkinRow()
    {
        GameObject row = new GameObject("SkinRow", typeof(RectTransform));
        Engine.KeepOutsideScene(row);
        WardrobeSkinDisplayer displayer = row.AddComponent<WardrobeSkinDisplayer>();
        displayer.onSkinChanged = playerSkinChanged;
        displayer.skinName = Child(row, "SkinName", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        displayer.skinImage = Child(row, "SkinImage", typeof(RectTransform)).AddComponent<Image>();
        displayer.skinFeatureTexts.Add(Child(row, "SkinFeature", typeof(RectTransform)).AddComponent<TextMeshProUGUI>());
        Button wear = Child(row, "WearSkin", typeof(RectTransform)).AddComponent<Button>();
        wear.onClick.AddPersistentListener((UnityAction)displayer.OnWearSkin);
        return row;
    }

    /// <summary>A wardrobe entry prefab for one title, kept outside the scene.</summary>
    private GameObject TitleRow()
    {
        GameObject row = new GameObject("TitleRow", typeof(RectTransform));
        Engine.KeepOutsideScene(row);
        WardrobeDisplayer_Title displayer = row.AddComponent<WardrobeDisplayer_Title>();
        displayer.onWearTitle = titleChanged;
        displayer.titleParent = (RectTransform)Child(row, "TitleCanvas", typeof(RectTransform)).transform;
        displayer.titleName = Child(row, "TitleName", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        displayer.effectTexts.Add(Child(row, "TitleEffect", typeof(RectTransform)).AddComponent<TextMeshProUGUI>());
        Button wear = Child(row, "WearTitle", typeof(RectTransform)).AddComponent<Button>();
        wear.onClick.AddPersistentListener((UnityAction)displayer.OnWearTitle);
        return row;
    }

    /// <summary>A listener kept on the wardrobe, registered only while the wardrobe is open.</summary>
    private void ListenWhileOpen(GameEvent gameEvent, UnityAction response)
    {
        GameEventListener listener = Child(wardrobe, "On" + gameEvent.name).AddComponent<GameEventListener>();
        listener.Event = gameEvent;
        listener.Response.AddPersistentListener(response);
    }

    /// <summary>The name field, and one button for each element with a marker on the chosen one.</summary>
    private void BuildNameAndElement(GameObject menu)
    {
        Content c = content;

        TMP_InputField nameField = Child(menu, "NameField", typeof(RectTransform)).AddComponent<TMP_InputField>();
        TextMeshProUGUI typed = Child(nameField.gameObject, "NameFieldText", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        nameField.textComponent = typed;
        nameChanger = nameField.gameObject.AddComponent<NameChanger>();
        nameChanger.onPlayerNameChanged = playerNameChanged;
        nameChanger.nameField = typed;
        nameField.onEndEdit.AddPersistentListener((UnityAction)nameChanger.NameChanged);

        GameObject elements = Child(menu, "Elements", typeof(RectTransform));
        elementPointer = elements.AddComponent<ElementButtonPointer>();
        elementPointer.earthElement = c.earth;
        elementPointer.fireElement = c.fire;
        elementPointer.waterElement = c.water;
        elementPointer.windElement = c.wind;
        elementPointer.earthButton = ElementButton(elements, c.earth, 0f);
        elementPointer.fireButton = ElementButton(elements, c.fire, 100f);
        elementPointer.waterButton = ElementButton(elements, c.water, 200f);
        elementPointer.windButton = ElementButton(elements, c.wind, 300f);
        elementPointer.imageTransform = (RectTransform)Child(elements, "ElementMarker", typeof(RectTransform)).AddComponent<Image>().transform;
        Listen(elementChanged, elementPointer.OnElementChanged);

        humanElementProfile = managers.AddComponent<HumanElementProfile>();
        humanElementProfile.elementSkillNames.Add(new ElementSkillNames { elementName = c.earth, skills = c.earthSkills });
        humanElementProfile.elementSkillNames.Add(new ElementSkillNames { elementName = c.fire, skills = c.fireSkills });
        humanElementProfile.elementSkillNames.Add(new ElementSkillNames { elementName = c.water, skills = c.waterSkills });
        humanElementProfile.elementSkillNames.Add(new ElementSkillNames { elementName = c.wind, skills = c.windSkills });
        Listen(elementChanged, humanElementProfile.OnSelectedElementChanged);
    }

    /// <summary>A button that chooses its element, as the inspector wires it to raise the event.</summary>
    private RectTransform ElementButton(GameObject parent, StringVariable element, float x)
    {
        Button button = Child(parent, element.value, typeof(RectTransform)).AddComponent<Button>();
        button.onClick.AddPersistentListener((UnityAction)(() => elementChanged.Raise(element)));
        RectTransform rect = (RectTransform)button.transform;
        rect.anchoredPosition = new Vector2(x, -200f);
        return rect;
    }
}
