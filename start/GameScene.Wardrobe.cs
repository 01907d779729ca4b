using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The wardrobe: owned skins and titles to wear, the player's images moved aside while it is open;
/// the worn title on the menu; the name field and the element buttons; the human's profile that
/// a match hands to its human; what skins and titles bring to a match.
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
            ListenWhileOpen(wardrobe, refreshSkins, setter.OnSetWardrobe);
        }
        open.onClick.AddPersistentListener((UnityAction)titleSetter.OnSetTitlePart);
        ListenWhileOpen(wardrobe, titleAdded, titleSetter.OnSetTitlePart);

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

    /// <summary>A listener kept on a panel, registered only while the panel is open.</summary>
    private void ListenWhileOpen(GameObject panel, GameEvent gameEvent, UnityAction response)
    {
        GameEventListener listener = Child(panel, "On" + gameEvent.name).AddComponent<GameEventListener>();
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

        // The human's profile takes the name by its own rule, and the worn title.
        PlayerProfileSetter humanProfile = Child(managers, "HumanProfile").AddComponent<PlayerProfileSetter>();
        humanProfile.playerProfile = c.humanProfile;
        Listen(playerNameChanged, humanProfile.AttemptToChangePlayerName);
        Listen(titleChanged, humanProfile.ChangeTitle);
    }

    /// <summary>
    /// What skins and titles bring to a match: each skin's parts for the player's body, hand and
    /// staff; the knight's armour and the champion's thorns; the player's info texts moved up once
    /// a title is shown.
    /// </summary>
    private void BuildWearables()
    {
        Content c = content;
        StringVariable staffPart = game.weaponAttacher.weapons[0].parts[0].GetComponent<BodyPart>().partType;
        foreach (Skin skin in new[] { c.bodyDefault, c.bodyKnight })
        {
            skin.skinParts.Add(Part(skin, partBody));
            skin.skinParts.Add(Part(skin, partHand));
        }
        foreach (Skin skin in new[] { c.weaponDefault, c.weaponAxe })
        {
            skin.skinParts.Add(Part(skin, staffPart));
        }

        BaseStat armour = Stat("KnightArmour", s => s.baseHealth = 20f);
        armour.description = "Health +20";
        c.bodyKnight.skinEffects.Add(armour);
        // A quarter of every hit on the champion goes back to its striker.
        DamageReflector thorns = Content.Asset<DamageReflector>("ChampionThorns");
        thorns.description = "Reflects a quarter of each hit";
        thorns.permanent = true;
        thorns.damageSituation = DamageSituation.takeRemainFromReflected;
        thorns.reflectChance = 1f;
        thorns.reflectAmount = 0.25f;
        c.champion.effects.Add(thorns);

        InfoTextPositioner positioner = playerPrefab.AddComponent<InfoTextPositioner>();
        positioner.playerProfileSetter = playerPrefab.GetComponent<PlayerProfileSetter>();
        positioner.infoTexts = positioner.playerProfileSetter.playerName.transform;
        positioner.posWithTitle = new Vector3(0f, 1.5f, 0f);
    }

    /// <summary>A skin's look for one part of the player: its sprite, named after both.</summary>
    private static SkinPart Part(Skin skin, StringVariable partType)
    {
        SkinPart part = Content.Asset<SkinPart>(skin.skinName + partType.value);
        part.type = skin.skinType;
        part.partType = partType;
        part.sprite = new Sprite { name = part.name };
        part.color = Color.white;
        return part;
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
