/*
 * Drives the wardrobe, name field and element buttons, and checks three outputs: the scene's
 * images and positions, the text screen, and the tab-separated PlayerPrefs.txt in Play's folder.
 * Wear buttons take a 1-based position among the listed entries, and only owned skins and titles
 * are listed. Later tests restart the same Play to show that the worn skin, title, name and
 * element come back, are skipped when no longer owned, and reach a match.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class WardrobeTests
{
    static string Prefs(Play play)
    {
        // Saved lines look like a type letter, key and value joined by tabs, as the assertions
        // below match them.
        return File.ReadAllText(Path.Combine(play.folder, "PlayerPrefs.txt"));
    }

    static int Count(string screen, string line)
    {
        // Counts screen lines that are exactly line, allowing a trailing carriage return; line is
        // a regex, so callers escape brackets.
        return Regex.Matches(screen, "^" + line + "\r?$", RegexOptions.Multiline).Count;
    }

    [Fact]
    public void WearingAnOwnedSkinAndTitleShowsThem()
    {
        using (Play play = new Play())
        {
            // After Get_All, WearSkin 2 and WearTitle 2 pick the Knight body and the Champion
            // title, as the assertions below expect.
            Session session = play.Start("wait 3", "type AdminConsole Get_All", "click OpenWardrobe", "click WearSkin 2", "click WearTitle 2");
            GameScene scene = session.scene;

            Assert.Same(play.Content.bodyKnight.skinBirdviewImage, scene.skinChanger.imageTypes[0].image.sprite);
            Assert.Same(play.Content.bodyKnight, play.Content.inventory.skinRoots[0].current);
            // While the wardrobe is open the body preview sits at x = -400; closing it brings the
            // preview back to 0.
            Assert.Equal(-400f, scene.skinChanger.imageTypes[0].image.transform.position.x);

            session.Execute("click CloseWardrobe");
            Assert.Equal(0f, scene.skinChanger.imageTypes[0].image.transform.position.x);
            Assert.Contains("button OpenWardrobe\ntext ChampionBadge(Clone): Champion\n", session.Show().Replace("\r", ""));
            // Both choices are saved as string entries as soon as they are worn.
            Assert.Contains("s\tPlayerBodySkin\tKnight\n", Prefs(play));
            Assert.Contains("s\tPlayerTitle\tChampion\n", Prefs(play));
        }
    }

    [Fact]
    public void RenamingAndPickingAnElement()
    {
        using (Play play = new Play())
        {
            // Bob is an accepted name, and Water switches the human's active skills to the water
            // set.
            Session session = play.Start("wait 3", "type NameField Bob", "click Water");
            GameScene scene = session.scene;

            Assert.Contains("text PlayerName: Bob\ntext Element: Water\n", session.Show().Replace("\r", ""));
            Assert.Same(play.Content.waterSkills, scene.humanElementProfile.activeSkills);
            // The element pointer's image moves onto the chosen button's position.
            Assert.Equal(scene.elementPointer.waterButton.anchoredPosition, scene.elementPointer.imageTransform.anchoredPosition);
            Assert.Contains("s\tPlayerName\tBob\n", Prefs(play));
        }
    }

    [Fact]
    public void OnlyOwnedSkinsAndTitlesAreListedOnceEach()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 3", "click OpenWardrobe");
            // A fresh inventory lists two skins and no titles, so the NoTitles text shows.
            Assert.Equal(2, Count(session.Show(), "button WearSkin"));
            Assert.Contains("text NoTitles: No titles yet", session.Show());
            // There is no third button, so the click is refused with a log line and the default
            // body image stays.
            session.Execute("click WearSkin 3");
            Assert.Contains("No button WearSkin", play.output.ToString());
            Assert.Same(play.Content.bodyDefault.skinBirdviewImage, session.scene.skinChanger.imageTypes[0].image.sprite);

            // A skin gained while the wardrobe is open or closed gets one entry.
            session.Execute("type AdminConsole Get_Skin_Body_Knight");
            session.Execute("type AdminConsole Get_Title_Rookie");
            // Knight, gained while the wardrobe is open, makes three skin buttons, and Rookie
            // gives the one title button.
            Assert.Equal(3, Count(session.Show(), "button WearSkin"));
            Assert.Equal(1, Count(session.Show(), "button WearTitle"));
            session.Execute("click CloseWardrobe");
            session.Execute("type AdminConsole Get_Skin_Weapon_Axe");
            session.Execute("click OpenWardrobe");
            // The Axe gained while the wardrobe was closed shows once on reopening, making four,
            // and NoTitles is gone.
            Assert.Equal(4, Count(session.Show(), "button WearSkin"));
            Assert.DoesNotContain("NoTitles", session.Show());
        }
    }

    [Fact]
    public void ATitleListedWhileTheWardrobeIsOpenCanBeWornByItsTitle()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 3", "click OpenWardrobe", "type AdminConsole Get_Title_Rookie");
            // Calls the title setter directly with Rookie, which was listed while the wardrobe was
            // open, and checks that it is saved.
            session.scene.titleSetter.OnTitleChanged(play.Content.rookie);
            Assert.Contains("s\tPlayerTitle\tRookie\n", Prefs(play));
        }
    }

    [Fact]
    public void ANameWithAnUnderscoreOrOverFourteenCharactersIsRefused()
    {
        using (Play play = new Play())
        {
            // Bad_Name contains an underscore and ABCDEFGHIJKLMNO has 15 characters; both are
            // refused, so the default Player name stays both shown and saved.
            Session session = play.Start("wait 3", "type NameField Bad_Name", "type NameField ABCDEFGHIJKLMNO");
            Assert.Contains("text PlayerName: Player\n", session.Show().Replace("\r", ""));
            Assert.Contains("s\tPlayerName\tPlayer\n", Prefs(play));

            // Exactly fourteen characters is accepted.
            session.Execute("type NameField ABCDEFGHIJKLMN");
            Assert.Contains("text PlayerName: ABCDEFGHIJKLMN\n", session.Show().Replace("\r", ""));
        }
    }

    [Fact]
    public void WhatIsWornIsRememberedAfterARestart()
    {
        using (Play play = new Play())
        {
            // WearSkin 4 puts on the Axe, WearTitle 1 the Rookie title, and Wind picks the wind
            // skills; all of these are saved before the restart.
            play.Start("wait 3", "type AdminConsole Get_All", "click OpenWardrobe", "click WearSkin 2", "click WearSkin 4",
                "click WearTitle 1", "click CloseWardrobe", "type NameField Bob", "click Wind");
            Session later = play.Start("wait 3");
            GameScene scene = later.scene;

            Assert.Same(play.Content.bodyKnight.skinBirdviewImage, scene.skinChanger.imageTypes[0].image.sprite);
            Assert.Same(play.Content.weaponAxe.skinBirdviewImage, scene.skinChanger.imageTypes[1].image.sprite);
            Assert.Same(play.Content.weaponAxe, play.Content.inventory.skinRoots[1].current);
            Assert.Same(play.Content.windSkills, scene.humanElementProfile.activeSkills);
            Assert.Contains("text PlayerName: Bob\ntext Element: Wind\ntext Title: Rookie\n", later.Show().Replace("\r", ""));
            Assert.Contains("button OpenWardrobe\ntext RookieBadge(Clone): Rookie\n", later.Show().Replace("\r", ""));
        }
    }

    [Fact]
    public void ARememberedSkinNoLongerOwnedIsNotPutOn()
    {
        using (Play play = new Play())
        {
            play.Start("wait 3");
            // Every tab-led Plain value becomes Knight, naming a body skin this fresh inventory
            // does not own.
            File.WriteAllText(Path.Combine(play.folder, "PlayerPrefs.txt"), Prefs(play).Replace("\tPlain", "\tKnight"));
            Session later = play.Start("wait 3");

            Assert.Same(play.Content.bodyDefault.skinBirdviewImage, later.scene.skinChanger.imageTypes[0].image.sprite);
            // The unowned choice is refused: the default image shows and the first root has no
            // current skin.
            Assert.Null(play.Content.inventory.skinRoots[0].current);
        }
    }

    [Fact]
    public void TheNameTitleSkinAndElementsPackReachTheMatch()
    {
        using (Play play = new Play())
        {
            // Hero is kept because Bad_Name is refused; Knight and Champion are worn and Water is
            // picked before the Solo Arena match loads and its helper dialog is dismissed.
            Session session = play.Start("wait 3", "type NameField Hero", "type NameField Bad_Name", "type AdminConsole Get_All",
                "click OpenWardrobe", "click WearSkin 2", "click WearTitle 2", "click CloseWardrobe", "click Water",
                "type AdminConsole LoadMode_Solo_Arena", "click HelperOk");
            play.HoldBots();
            session.Execute("wait 3");
            string screen = session.Show().Replace("\r", "");

            // The knight's armour shows in the health, its parts on the body; bots wear their title.
            Assert.Matches("body Hero at .* health 120/120\ntext Name: Hero\ntext ChampionTitle\\(Clone\\): Champion\n", screen);
            Assert.Equal("KnightBodyPart", Play.Human().body.GetComponent<UnityEngine.SpriteRenderer>().sprite.name);
            // Fifteen screen lines carry the Rookie title worn by the bots.
            Assert.Equal(15, Count(screen, "text RookieTitle\\(Clone\\): Rookie"));
            // Water's skills show their icons in the Q and F slots.
            Assert.Contains("image SkillQIcon: Wave", screen);
            Assert.Contains("image SkillFIcon: Torrent", screen);
        }
    }
}
