/*
 * Starts the game through Play and checks what a first start and a later start read and write. On
 * a first run the default save files and the menu appear. A second Start on the same Play restores
 * saved gold and skins, and drops saved entries the game's content no longer has. The last two
 * tests check how admin console sentences are parsed. Each test owns its Play in a using block,
 * and the commands passed to Start or Execute run in order as one script.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartWritesTheDefaultsAndShowsTheMenu()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 3");

            GameStarter starter = session.scene.gameStarter;
            // All five loaded flags must be set after three seconds of waiting; one loader still
            // pending fails the whole start.
            Assert.True(starter.inventoryDataLoaded && starter.achievementDataLoaded && starter.backPackDataLoaded
                && starter.levelEmbargoDataLoaded && starter.shopDataLoaded);
            // A first start finds no save files, so all eight must have been written with
            // defaults; the file name is passed as the message so a failure names the missing one.
            foreach (string file in new[] { "InventoryCountables.dat", "InventorySkins.dat", "InventoryTitles.dat", "BackPack.dat",
                "LevelEmbargos.dat", "Solo_Arena.achievement", "Team_IOHR.achievement", "PlayerPrefs.txt" })
            {
                Assert.True(File.Exists(Path.Combine(play.folder, file)), file);
            }
            Assert.Same(session.scene.menuStage, session.scene.stageManager.currentStage);
            Assert.Equal(8, session.scene.inventoryUI.existsSlots.Length);
            // Show returns the screen as text lines; carriage returns are removed so the expected
            // newlines match on any platform.
            Assert.Contains("text LevelText: Level 1\ntext PlayerName: Player\ntext Element: Fire", session.Show().Replace("\r", ""));
            Assert.DoesNotContain("Splash", session.Show());
        }
    }

    [Fact]
    public void LaterStartLoadsWhatTheLastRunSaved()
    {
        using (Play play = new Play())
        {
            // The first session grants 500 gold and the Knight body skin; the second Start on the
            // same Play must then read what that session saved.
            play.Start("type AdminConsole Get_Countable_Gold_500", "type AdminConsole Get_Skin_Body_Knight");
            Session later = play.Start("wait 1");

            // The later session only waits, so 500 can come only from the loaded file.
            Assert.Equal(500, play.Count(play.Content.gold));
            Assert.Contains(play.Content.allData.skinRoots[0].skins[1], play.Content.inventory.skinRoots[0].skins);
            Assert.Contains("text Count: 500", later.Show());
            // The achievement files already exist from the first run, so the later start must not
            // log their initialization again.
            Assert.DoesNotContain("Achievement Initialized", play.output.ToString());
        }
    }

    /// <summary>
    /// Reads a saved file as T, applies change and writes it back, so a test can plant entries the
    /// game itself never saves; the cast throws if the file holds another type.
    /// </summary>
    private static void Change<T>(string path, Action<T> change)
    {
        T data = (T)IOUtils.FileIO.ReadData(path);
        change(data);
        IOUtils.FileIO.WriteData(path, data);
    }

    [Fact]
    public void ALaterStartLeavesOutSavedThingsTheGameNoLongerHas()
    {
        using (Play play = new Play())
        {
            // Two shields, the Champion title and one shield moved into the backpack give each of
            // the four files below real entries to sit behind the planted ones.
            Session session = play.Start("type AdminConsole Get_Countable_Shield_2", "type AdminConsole Get_Title_Champion",
                "click ViewItem", "click AddToBackPack");
            InventoryFiller filler = session.scene.inventoryFiller;
            // Inserting at index 0 puts each unknown name (Diamond, Duke, Golden) before the real
            // entries, so the asserts show loading carries on past it.
            Change<TypeAndCountData>(filler.inventoryCountablesPath, d => d.typeAndCountData.Insert(0, new TypeAndCount("Diamond", 3)));
            Change<HashData_String>(filler.inventoryTitlesPath, d => d.data.Insert(0, "Duke"));
            Change<HashData>(filler.inventorySkinsPath, d => d.typeAndNames.Insert(0, new TypeAndName("Body", "Golden")));
            Change<TypeAndCountData>(session.scene.backPackFiller.backPackPath, d => d.typeAndCountData.Insert(0, new TypeAndCount("Diamond", 1)));
            Session later = play.Start("wait 1", "click OpenWardrobe");

            Assert.True(later.scene.gameStarter.inventoryDataLoaded && later.scene.gameStarter.backPackDataLoaded);
            Assert.DoesNotContain("Exception", play.output.ToString());
            // Only the default body is left in the first root; the planted Golden is not loaded.
            Assert.Equal(new[] { play.Content.bodyDefault }, play.Content.inventory.skinRoots[0].skins);
            // Of the two shields granted, one went into the backpack, leaving a count of 1.
            Assert.Equal(1, play.Count(play.Content.shield));
            Assert.Equal(new[] { play.Content.champion }, play.Content.inventory.titles);
            Assert.Same(play.Content.shield, Assert.Single(later.scene.backPack.currentPack.inventoryItems).collectableType);
        }
    }

    [Fact]
    public void AdminConsoleGrantsWhatItNames()
    {
        using (Play play = new Play())
        {
            play.Start("type AdminConsole Get_Countable_Potion_3", "type AdminConsole Get_Countable_Potion_2",
                "type AdminConsole Get_Title_Champion", "type AdminConsole Get_Skin_Weapon_Axe");
            Content content = play.Content;

            // The two Potion grants add up: 3 + 2 = 5.
            Assert.Equal(5, play.Count(content.potion));
            Assert.Equal(new[] { content.champion }, content.inventory.titles);
            Assert.Contains(content.weaponAxe, content.inventory.skinRoots[1].skins);

            // Get_All grants every title and skin: titles end as Champion then Rookie with no
            // duplicate Champion, and the first root holds two body skins.
            play.session.Execute("type AdminConsole Get_All");
            Assert.Equal(new[] { content.champion, content.rookie }, content.inventory.titles);
            Assert.Equal(2, content.inventory.skinRoots[0].skins.Count);
        }
    }

    [Fact]
    public void AdminConsoleIgnoresUnknownWordsAndMissingParts()
    {
        using (Play play = new Play())
        {
            // Only Gold_7 and the Solo IO Wins_2 score take effect; Foo_Bar is not a mode, so its
            // Kills_3 is ignored.
            play.Start("type AdminConsole Get_Countable_Gold_7", "type AdminConsole Get_Score_Foo_Bar_Kills_3",
                "type AdminConsole Get_Score_Solo_IO_Wins_2");

            // Each sentence has a wrong verb, a missing part or a name the game lacks; none may
            // change anything or log an exception, the empty string included.
            foreach (string sentence in new[] { "Bogus_Countable_Gold_5", "Get_Countable_Gold", "Get_Countable_Diamond_5",
                "Get_Skin_Body", "Get_Skin_Body_Golden", "Get_Title_Nobody", "Get_Score_Solo_Areba_Kills_5",
                "Get_Score_Solo_IO_Deaths_4", "Get", "" })
            {
                play.session.Execute("type AdminConsole " + sentence);
            }

            Assert.DoesNotContain("Exception", play.output.ToString());
            // Summing currentScore over every root of every mode gives 2, which is the Wins_2
            // grant alone, so Deaths_4 added nothing.
            Assert.Equal(2, play.Content.achievementData.modes.Sum(m => m.roots.Sum(r => r.currentScore)));
            Assert.Equal(7, play.Count(play.Content.gold));
            // Gold is still the only countable: Diamond was not added.
            Assert.Single(play.Content.inventory.countables);
            Assert.Empty(play.Content.inventory.titles);
            Assert.Single(play.Content.inventory.skinRoots[0].skins);
        }
    }
}
