/*
 * Builds the hidden developer Tools panel and its buttons, each button a child named after what it
 * runs. A floor generator, the arena's player types, a gold keeper and three test objects are set
 * up here and bound to those buttons; the test objects stay inactive until a button turns them on.
 * Every button goes through ToolButton, which gives its click one persistent listener. The
 * player-type buttons come from reflection over PlayerTypes, so each context-menu method there
 * gets a button without a line here naming it.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The developer's tools, which the editor reaches through its menus: a Tools panel whose buttons
/// run the floor generator, each context-menu item of the arena's player types, the gold keeper,
/// the coroutine and event test objects and the text benchmark. A data protector puts the test
/// values back when the game closes.
/// </summary>
public partial class GameScene
{
    public FloorGenerator floorGenerator;
    public Test_GoldKeeper goldKeeper;

    private void BuildTools()
    {
        Content c = content;
        GameObject tools = Child(canvas, "ToolsPanel", typeof(RectTransform));
        // The panel starts hidden; the Tools button flips activeSelf, so one click shows the panel
        // and the next hides it again.
        tools.SetActive(false);
        Button toggle = Child(canvas, "Tools", typeof(RectTransform)).AddComponent<Button>();
        toggle.onClick.AddPersistentListener((UnityAction)(() => tools.SetActive(!tools.activeSelf)));

        floorGenerator = Child(managers, "FloorGenerator").AddComponent<FloorGenerator>();
        floorGenerator.spritePixelsPerUnit = 100f;
        floorGenerator.spriteSize = SpriteSize.x64;
        floorGenerator.mapName = "Floor";
        floorGenerator.mapSizeX = 3;
        floorGenerator.mapSizeY = 2;
        // One Tile template with a SpriteRenderer serves both floor components. Border differs
        // from Ground by enclosing rather than filling the area and by orderInLayer 1.
        GameObject tile = new GameObject("Tile");
        Engine.KeepOutsideScene(tile);
        tile.AddComponent<SpriteRenderer>();
        floorGenerator.floorComponents.Add(new FloorComponent { parentName = "Ground", floorObject = tile, paletteUsingType = PaletteUsingType.FillArea, palettes = new List<Palette> { new Palette { sprite = new Sprite { name = "Grass" }, rate = 1 }, new Palette { sprite = new Sprite { name = "Stone" }, rate = 2 } } });
        floorGenerator.floorComponents.Add(new FloorComponent { parentName = "Border", floorObject = tile, paletteUsingType = PaletteUsingType.EncloseArea, orderInLayer = 1, palettes = new List<Palette> { new Palette { sprite = new Sprite { name = "Fence" }, rate = 1 } } });
        ToolButton(tools, "GenerateFloor", floorGenerator.GenerateFloor);
        ToolButton(tools, "ClearFloor", floorGenerator.ClearEnviorement);

        // The arena's player types with what their menu items put on the second team's first player.
        PlayerTypes types = game.gameModes[0].playerTypes;
        types.teamNo = 1;
        types.newName = Content.Text("Grunt");
        types.weaponType = c.weaponType;
        types.newWeaponSkins.Add(c.weaponAxe);
        types.newBodySkins.Add(c.bodyKnight);
        types.newTitles.Add(c.champion);
        types.activeSkillPacks.Add(slashPack);
        types.newAIs.Add(arenaFighter);
        types.countables.Add(c.potionItem);
        // GetMethods returns the public methods, inherited ones included, and each one marked
        // [ContextMenu] becomes a button named after the method. CreateDelegate binds the method
        // to this one types instance, so the method must take no parameters and return void to fit
        // UnityAction, or the delegate cannot be made.
        foreach (MethodInfo item in typeof(PlayerTypes).GetMethods())
        {
            if (item.GetCustomAttribute<ContextMenu>() != null)
            {
                ToolButton(tools, item.Name, (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), types, item));
            }
        }

        goldKeeper = managers.AddComponent<Test_GoldKeeper>();
        goldKeeper.myGold = Whole(0);
        goldKeeper.myGold.defaultValue = Whole(0);
        // The buttons pass fixed amounts, 10 to AddGold and 5 to SpendGold; the lambdas read
        // goldKeeper at the moment of the press.
        ToolButton(tools, "AddGold", () => goldKeeper.AddGold(10));
        ToolButton(tools, "SpendGold", () => goldKeeper.SpendGold(5));
        managers.AddComponent<DataProtector>();

        GameObject coroutineTest = Child(managers, "CoroutineTest");
        coroutineTest.SetActive(false);
        Test_CoroutineMultiUsing coroutines = coroutineTest.AddComponent<Test_CoroutineMultiUsing>();
        // The object is switched on before AddCoroutine runs. Activating an already active object
        // changes nothing, so later presses only call AddCoroutine again.
        ToolButton(tools, "AddCoroutine", () => { coroutineTest.SetActive(true); coroutines.AddCoroutine(); });

        GameObject firer = Child(managers, "EventFirer");
        firer.SetActive(false);
        Test_EventFirer eventFirer = firer.AddComponent<Test_EventFirer>();
        eventFirer.fireEvents = new[] { refreshInventory };
        eventFirer.times = 1;
        // Turning the firer off and then on makes Unity run its OnDisable and OnEnable on every
        // press. Whatever it does on enable therefore happens once per click, not only on the
        // first.
        ToolButton(tools, "FireEvents", () => { firer.SetActive(false); firer.SetActive(true); });

        GameObject benchmark = Child(managers, "Benchmark");
        benchmark.SetActive(false);
        benchmark.AddComponent<Benchmark03>().NumberOfNPC = 3;
        // The benchmark is only ever switched on, so a second press finds it already active and
        // starts nothing new.
        ToolButton(tools, "RunBenchmark", () => benchmark.SetActive(true));
    }

    private static void ToolButton(GameObject panel, string name, UnityAction action)
    {
        // The button is named after its action and gets no label or graphic; the action is its
        // click's only listener.
        Child(panel, name, typeof(RectTransform)).AddComponent<Button>().onClick.AddPersistentListener(action);
    }
}
