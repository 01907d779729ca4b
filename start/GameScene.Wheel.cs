using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The reward wheel on the menu: OpenWheel draws the wheel's list and opens it, Spin turns it,
/// Stop slows it down onto the prize drawn at the spin, and Collect closes it once the prize has
/// gone into the inventory. The admin console's Refresh_Dice draws the list again.
/// </summary>
public partial class GameScene
{
    public DiceListCreator diceListCreator;
    public DiceSetter diceSetter;
    public DiceRewardData wheelTable;
    public GameObject wheel;

    public readonly StringVariable wheelName = Content.Text("DailyWheel");
    public readonly GameEvent onOpenDice = Event("OpenDice");

    /// <summary>The wheel's prizes are Countable assets, so they come through a Countable event.</summary>
    public readonly GameEvent_Countable wheelCountableGained = Content.Asset<GameEvent_Countable>("WheelCountableGained");

    private void BuildWheel()
    {
        Content c = content;
        GameObject menu = menuStage.gameObject;

        // The wheel's table: each item's occurChance weights its place on the wheel, its
        // gainChance the win once it is there.
        wheelTable = Content.Asset<DiceRewardData>("DailyWheelRewards");
        wheelTable.diceName = wheelName;
        wheelTable.skins.Add(new DiceItem_Skin { skin = c.bodyKnight, occurChance = 1f, gainChance = 1f });
        wheelTable.skins.Add(new DiceItem_Skin { skin = c.weaponAxe, occurChance = 1f, gainChance = 1f });
        wheelTable.countables.Add(new DiceItem_Countable { countable = Prize(c.goldItem, 100), occurChance = 3f, gainChance = 4f });
        wheelTable.countables.Add(new DiceItem_Countable { countable = Prize(c.essenceItem, 20), occurChance = 2f, gainChance = 3f });
        wheelTable.countables.Add(new DiceItem_Countable { countable = Prize(c.potionItem, 2), occurChance = 2f, gainChance = 3f });
        wheelTable.countables.Add(new DiceItem_Countable { countable = Prize(c.shieldItem, 1), occurChance = 2f, gainChance = 2f });
        wheelTable.countables.Add(new DiceItem_Countable { countable = Prize(c.experienceItem, 50), occurChance = 2f, gainChance = 2f });

        wheel = Child(menu, "Wheel", typeof(RectTransform));
        wheel.SetActive(false);

        diceSetter = managers.AddComponent<DiceSetter>();
        diceSetter.onSkinGained = skinGained;
        diceSetter.onCountableGained = wheelCountableGained;
        diceSetter.brightColor = Color.yellow;
        diceSetter.stopByselfTime = 8f;
        diceSetter.long_brightTime = 0.4f;
        diceSetter.brightTime = 0.1f;
        diceSetter.long_waitTime = 0.4f;
        diceSetter.waitTime = 0.1f;
        diceSetter.reachMax_brightTime_Turn = 6;
        diceSetter.reachMax_waitTime_Turn = 6;
        diceSetter.stopAfterIteration_min = 6;
        diceSetter.stopAfterIteration_max = 12;
        for (int i = 0; i < 6; i++)
        {
            diceSetter.displayers.Add(WheelCell(wheel));
        }

        diceListCreator = managers.AddComponent<DiceListCreator>();
        diceListCreator.data.Add(wheelTable);
        diceListCreator.diceSetter = diceSetter;
        diceListCreator.onOpenDice = onOpenDice;
        diceListCreator.rewardCount = diceSetter.displayers.Count;

        Button spin = WheelButton(wheel, "Spin", diceSetter.OpenDice, diceSetter.RunAnimation);
        diceSetter.startButton = spin;
        diceSetter.stopButton = WheelButton(wheel, "Stop", diceSetter.StopButton);
        diceSetter.collectButton = WheelButton(wheel, "Collect", () => wheel.SetActive(false));
        spin.onClick.AddPersistentListener((UnityAction)(() => spin.gameObject.SetActive(false)));
        spin.onClick.AddPersistentListener((UnityAction)(() => diceSetter.stopButton.gameObject.SetActive(true)));
        diceSetter.collectButton.onClick.AddPersistentListener((UnityAction)(() => diceSetter.collectButton.gameObject.SetActive(false)));
        diceSetter.collectButton.onClick.AddPersistentListener((UnityAction)(() => spin.gameObject.SetActive(true)));
        diceSetter.stopButton.gameObject.SetActive(false);
        diceSetter.collectButton.gameObject.SetActive(false);

        // The open wheel covers its menu button until it is collected.
        Button open = WheelButton(menu, "OpenWheel", () => diceListCreator.SetList(wheelName));
        diceSetter.collectButton.onClick.AddPersistentListener((UnityAction)(() => open.gameObject.SetActive(true)));
        Listen(refreshDice, () => diceListCreator.SetList(wheelName));
        Listen(onOpenDice, () => wheel.SetActive(true));
        Listen(onOpenDice, () => open.gameObject.SetActive(false));
        Listen(wheelCountableGained, inventorySetter.AddCountable);
    }

    /// <summary>A wheel prize: the item's own kind in the given amount.</summary>
    private static Countable Prize(Countable item, int count)
    {
        Countable prize = Object.Instantiate(item);
        prize.name = item.name + count;
        prize.count = count;
        return prize;
    }

    /// <summary>One cell: its back image flashes, its icon and count show the item.</summary>
    private static DiceItemDisplayer WheelCell(GameObject wheel)
    {
        GameObject cell = Child(wheel, "Cell", typeof(RectTransform));
        DiceItemDisplayer displayer = cell.AddComponent<DiceItemDisplayer>();
        displayer.colorImage = cell.AddComponent<Image>();
        displayer.colorImage.color = Color.gray;
        displayer.itemImage = Child(cell, "Prize", typeof(RectTransform)).AddComponent<Image>();
        displayer.itemCount = Child(cell, "PrizeCount", typeof(RectTransform)).AddComponent<Text>();
        return displayer;
    }

    private static Button WheelButton(GameObject parent, string name, params UnityAction[] onClick)
    {
        Button button = Child(parent, name, typeof(RectTransform)).AddComponent<Button>();
        foreach (UnityAction action in onClick)
        {
            button.onClick.AddPersistentListener(action);
        }
        return button;
    }
}
