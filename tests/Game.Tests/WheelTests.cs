/*
 * Plays the prize wheel: open it, spin, then stop it or let it stop by itself, and collect. Two
 * tests edit the chances in the scene's wheelTable before opening, so the draw and the prize are
 * fixed. The other tests accept whatever is drawn and check that it reaches the inventory and that
 * the prize screen closes.
 */
using System.Linq;
using Xunit;

public class WheelTests
{
    [Fact]
    public void SpinStopAndCollectPutsThePrizeInTheInventory()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "click OpenWheel", "click Spin", "wait 2", "click Stop", "wait 10");
            DiceSetter dice = session.scene.diceSetter;

            Assert.Contains("button Collect", session.Show());
            session.Execute("click Collect");

            // A prize is either a countable or a skin; a null gainedCountable means a skin was
            // won, so the check follows whichever one was set.
            if (dice.gainedCountable != null)
            {
                // Nothing else was granted in this run, so the inventory count equals the prize's
                // count.
                Assert.Equal(dice.gainedCountable.count, play.Count(dice.gainedCountable.collectableType));
            }
            else
            {
                // The won skin is looked up in the root of its own skin type.
                Assert.Contains(dice.gainedSkin, play.Content.inventory.skinRoots.Find(r => r.type == dice.gainedSkin.skinType).skins);
            }
            Assert.DoesNotContain("Prize", session.Show());
            Assert.Contains("button OpenWheel", session.Show());
        }
    }

    [Fact]
    public void WheelTurnsUntilStoppedAndEndsLitOnThePrize()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1");
            DiceRewardData table = session.scene.wheelTable;
            // Only the Knight can be won, and as the one skin drawn it takes the first cell.
            table.skins[1].occurChance = 0f;
            table.countables.ForEach(item => item.gainChance = 0f);
            // With every other gain chance at 0 and the Knight's at 1, the Knight is the only
            // possible prize.
            table.skins[0].gainChance = 1f;

            foreach (string command in new[] { "click OpenWheel", "click Spin", "wait 4" })
                session.Execute(command);
            // Four seconds after Spin the wheel still turns: no Collect button, and the Knight is
            // not granted yet.
            Assert.DoesNotContain("button Collect", session.Show());
            Assert.DoesNotContain(play.Content.bodyKnight, play.Content.inventory.skinRoots[0].skins);

            session.Execute("click Stop");
            session.Execute("wait 10");
            DiceSetter dice = session.scene.diceSetter;
            // After Stop and ten seconds the Knight is already in the inventory, before any
            // Collect.
            Assert.Contains(play.Content.bodyKnight, play.Content.inventory.skinRoots[0].skins);
            // Only the first of the six displayers ends in the bright colour, which is the
            // Knight's cell.
            Assert.Equal(new[] { true, false, false, false, false, false }, dice.displayers.Select(d => d.colorImage.color == dice.brightColor));
        }
    }

    [Fact]
    public void WheelStopsByItselfAndSpinsAgainAfterCollect()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1");
            DiceRewardData table = session.scene.wheelTable;
            // Six items can occur, so every one is drawn; only the essence can be won.
            table.skins[0].occurChance = 0f;
            table.skins.ForEach(item => item.gainChance = 0f);
            // Only the essence countable keeps a gain chance, set to 1.
            table.countables.ForEach(item => item.gainChance = item.countable.collectableType == play.Content.essence ? 1f : 0f);

            foreach (string command in new[] { "click OpenWheel", "click Spin", "wait 20" })
                session.Execute(command);
            // Twenty seconds is enough for the wheel to stop without a Stop click; the essence win
            // adds 20.
            Assert.Equal(20, play.Count(play.Content.essence));
            Assert.DoesNotContain("button Stop", session.Show());

            // A second round, with an extra Spin click while turning and a manual Stop, adds
            // another 20, for 40 in all.
            foreach (string command in new[] { "click Collect", "click OpenWheel", "click Spin", "wait 1", "click Spin", "click Stop", "wait 10" })
                session.Execute(command);
            Assert.Equal(40, play.Count(play.Content.essence));
        }
    }

    [Fact]
    public void RefreshDrawsDistinctItemsThatCanOccur()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1");
            // With the Knight unable to occur, the six remaining items must all be drawn.
            session.scene.wheelTable.skins[0].occurChance = 0f;

            session.Execute("type AdminConsole Refresh_Dice");

            string screen = session.Show();
            Assert.DoesNotContain("KnightIcon", screen);
            foreach (string icon in new[] { "AxeIcon", "GoldIcon", "EssenceIcon", "PotionIcon", "ShieldIcon", "ExperienceIcon" })
                Assert.Single(screen.Split('\n'), line => line.Trim() == "image Prize: " + icon);
            Assert.Contains("button Spin", screen);
        }
    }
}
