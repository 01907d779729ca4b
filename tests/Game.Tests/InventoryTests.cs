/*
 * Inventory and carried-pack tests driven by admin commands that grant countables and by clicks on
 * the item and pack screens. Pack reads the current pack's list, and play.Count counts stored
 * units. The tests check which buttons an item offers and the limit of two kinds and five units of
 * one kind. They also check that non-stacking units count as one kind, and that the pack comes
 * back at a later start.
 */
using System.Collections.Generic;
using Xunit;

public class InventoryTests
{
    /// <summary>
    /// Reads through play.session each time, so a call after a new start sees that session's pack.
    /// </summary>
    private static List<CountableUser> Pack(Play play)
    {
        return play.session.scene.backPack.currentPack.inventoryItems;
    }

    [Fact]
    public void InventoryScreenShowsAnItemAndUsesIt()
    {
        using (Play play = new Play())
        {
            // A bare ViewItem opens the first granted item, Gold, which offers neither Use nor
            // AddToBackPack.
            Session session = play.Start("type AdminConsole Get_Countable_Gold_9", "type AdminConsole Get_Countable_Potion_2",
                "type AdminConsole Get_Countable_GoldBooster_2", "click ViewItem");
            Assert.Contains("text ItemName: Gold", session.Show());
            Assert.DoesNotContain("button Use", session.Show());
            Assert.DoesNotContain("button AddToBackPack", session.Show());

            // A potion has no use in the menu: it is carried into a match.
            session.Execute("click ViewItem 2");
            Assert.DoesNotContain("button Use", session.Show());
            Assert.Contains("button AddToBackPack", session.Show());

            // The third item is the gold booster: one Use leaves 1 of 2, and the screen stays on
            // it with Use still offered.
            session.Execute("click ViewItem 3");
            session.Execute("click Use");
            Assert.Equal(1, play.Count(session.scene.goldBoosterItem.collectableType));
            Assert.Contains("text ItemName: GoldBooster", session.Show());
            Assert.Contains("button Use", session.Show());
            Assert.DoesNotContain("button AddToBackPack", session.Show());

            // Using the last one brings the active count to 2 and closes the item screen, since
            // none is left to show.
            session.Execute("click Use");
            Assert.Equal(2, session.scene.boosterManager.goldBoostersCount);
            Assert.DoesNotContain("ItemName", session.Show());
        }
    }

    [Fact]
    public void BuffersMoveIntoTheCarriedPackAndBack()
    {
        using (Play play = new Play())
        {
            // Three shields, two moved to the pack and one put back: the inventory holds 3 - 2 + 1
            // = 2, and the pack holds one shield entry of count 1.
            Session session = play.Start("type AdminConsole Get_Countable_Shield_3", "click ViewItem", "click AddToBackPack",
                "click AddToBackPack", "click ViewPackItem", "click PutBack");

            Assert.Equal(2, play.Count(play.Content.shield));
            Assert.Same(play.Content.shield, Assert.Single(Pack(play)).collectableType);
            Assert.Equal(1, Pack(play)[0].count);
            Assert.Contains("text PackCount: 1", session.Show());
        }
    }

    [Fact]
    public void PackHoldsTwoKindsAtMostAndMaxCountOfEach()
    {
        using (Play play = new Play())
        {
            play.Start("type AdminConsole Get_Countable_Shield_7", "type AdminConsole Get_Countable_Haste_2",
                "type AdminConsole Get_Countable_Thorns_1", "click ViewItem");
            // Six tries with seven shields: the pack stops at 5, leaving 2 in the inventory.
            for (int i = 0; i < 6; i++)
            {
                play.session.Execute("click AddToBackPack");
            }
            play.session.Execute("click ViewItem 2");
            play.session.Execute("click AddToBackPack");
            // Haste makes the second kind, so Thorns is refused and stays at 1 in the inventory.
            play.session.Execute("click ViewItem 3");
            play.session.Execute("click AddToBackPack");

            Assert.Equal(new[] { 5, 1 }, Pack(play).ConvertAll(item => item.count));
            Assert.Equal(2, play.Count(play.Content.shield));
            Assert.Equal(1, play.Count(play.session.scene.thornsItem.collectableType));
        }
    }

    [Fact]
    public void UnitsThatDoNotStackCountAsOneKind()
    {
        using (Play play = new Play())
        {
            play.Start("type AdminConsole Get_Countable_Shield_3", "type AdminConsole Get_Countable_Haste_1",
                "type AdminConsole Get_Countable_Thorns_1");
            // Set after the start but before the clicks, so the two shields go in as separate
            // entries.
            play.Content.inventory.countables.Find(c => c.collectableType == play.Content.shield).stackable = false;
            foreach (string command in new[] { "click ViewItem", "click AddToBackPack", "click AddToBackPack", "click ViewItem 2",
                "click AddToBackPack", "click ViewItem 3", "click AddToBackPack" })
                play.session.Execute(command);

            // Two shield entries plus Haste fill the pack, so the shields count as one kind and
            // Thorns is still refused as a third.
            Assert.Equal(new[] { "Shield", "Shield", "Haste" }, Pack(play).ConvertAll(item => item.collectableType.value));
            Assert.Equal(1, play.Count(play.session.scene.thornsItem.collectableType));
        }
    }

    [Fact]
    public void PuttingBackTheLastUnitFreesItsKindAndALaterStartLoadsThePack()
    {
        using (Play play = new Play())
        {
            // Putting back Haste, the pack's second item, empties its entry. That closes the pack
            // item screen and frees the slot for another kind.
            play.Start("type AdminConsole Get_Countable_Shield_1", "type AdminConsole Get_Countable_Haste_1",
                "type AdminConsole Get_Countable_Thorns_1", "click ViewItem", "click AddToBackPack", "click ViewItem",
                "click AddToBackPack", "click ViewPackItem 2", "click PutBack");
            Assert.DoesNotContain("PackItemName", play.session.Show());
            play.session.Execute("click ViewItem");
            play.session.Execute("click AddToBackPack");

            // After a new start the pack is Shield then Thorns, held as the scene's own Thorns
            // type, and Haste is back in the inventory with 1.
            Session later = play.Start("wait 1");
            Assert.Equal(new[] { "Shield", "Thorns" }, Pack(play).ConvertAll(item => item.collectableType.value));
            Assert.Same(later.scene.thornsItem.collectableType, Pack(play)[1].collectableType);
            Assert.Equal(1, play.Count(later.scene.hasteItem.collectableType));
            // Splitting on the text gives one more piece than there are matches, so Length - 1 = 2
            // means both pack entries show a count of 1.
            Assert.Equal(2, later.Show().Split("text PackCount: 1").Length - 1);
        }
    }
}
