/*
 * Checks the shop: buying offers against gold, level and title requirements, and how the offer
 * list is rolled, stored and refreshed on a cooldown. Offers reads the current list straight from
 * the Play content, with countable offers before skins. Rows counts the Buy buttons on the
 * rendered screen. Refresh tests rewrite the stored start time in PlayerPrefs to move the cooldown
 * relative to the real clock. They then trigger a refresh from the admin console or by opening the
 * shop.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>The ids of the shop's current list, countables first.</summary>
    private static List<string> Offers(Play play)
    {
        ShopData list = play.Content.currentShopList;
        // ConvertAll keeps each part in its order, so the ids read countables first, then skins.
        List<string> ids = list.countableData.ConvertAll(o => o.idNo);
        ids.AddRange(list.skinData.ConvertAll(o => o.idNo));
        return ids;
    }

    private static int Rows(Session session, string name)
    {
        // A row counts only where the whole line is the button name followed by \n, so n rows
        // split the screen into n+1 pieces.
        return session.Show().Split("button " + name + "\n").Length - 1;
    }

    [Fact]
    public void BuyingAnOfferSpendsItsGoldAndTheListOutlivesARestart()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("type AdminConsole Get_Countable_Gold_500", "click Shop", "click Buy");

            // The first offer is a 50-gold potion: 500 gold becomes 450, and one of the three rows
            // goes.
            Assert.Equal(450, play.Count(play.Content.gold));
            Assert.Equal(1, play.Count(play.Content.potion));
            Assert.Contains("text ItemName: Potion\ntext LevelRequirement: 1\ntext TitleRequirement: \ntext Cost: 50 Gold\nbutton Buy", session.Show());
            Assert.Equal(2, Rows(session, "Buy"));

            // Level 2 draws from another table, yet a later start keeps the stored list.
            session.Execute("type AdminConsole Get_Countable_Experience_100");
            session.Execute("wait 3");
            // A new session reads the stored list instead of rolling the level 2 table.
            Session later = play.Start("click Shop");

            Assert.Equal(2, later.scene.mainLevelSetter.currentLevel.value);
            Assert.Equal(new[] { "PotionOffer", "PotionOffer", "PotionOffer" }, Offers(play));
            Assert.Equal(3, Rows(later, "Buy"));
            Assert.Equal(450, play.Count(play.Content.gold));
        }
    }

    [Fact]
    public void AnOfferNeedsItsWholeCost()
    {
        using (Play play = new Play())
        {
            // 30 gold is short of the 50 cost, so nothing changes and all three rows stay.
            Session session = play.Start("type AdminConsole Get_Countable_Gold_30", "click Shop", "click Buy");

            Assert.Equal(30, play.Count(play.Content.gold));
            Assert.Equal(0, play.Count(play.Content.potion));
            Assert.Equal(3, Rows(session, "Buy"));

            // 20 more gold makes exactly 50; the purchase spends all of it, and the gold entry
            // then leaves the inventory.
            session.Execute("type AdminConsole Get_Countable_Gold_20");
            session.Execute("click Buy");

            Assert.Equal(1, play.Count(play.Content.potion));
            Assert.DoesNotContain(play.Content.inventory.countables, c => c.collectableType == play.Content.gold);
        }
    }

    [Fact]
    public void GladiatorOffersNeedTheirLevelAndTitle()
    {
        using (Play play = new Play())
        {
            // The rows: the axe (needs the Champion title), the knight (needs level 3), the title.
            Session session = play.Start("type AdminConsole Get_Countable_Gold_500", "click Gladiators", "click Buy 1", "click Buy 2");
            Content content = play.Content;

            // Both failed: gold stays at 500 and each skin root keeps its single skin.
            Assert.Equal(500, play.Count(content.gold));
            Assert.Single(content.inventory.skinRoots[0].skins);
            Assert.Single(content.inventory.skinRoots[1].skins);

            // With the title bought first, the axe goes through; the two together cost 220 of the
            // 500.
            session.Execute("click Buy 3");
            session.Execute("click Buy 1");

            Assert.Equal(new[] { content.champion }, content.inventory.titles);
            Assert.Contains(content.weaponAxe, content.inventory.skinRoots[1].skins);
            Assert.Equal(280, play.Count(content.gold));

            // Without granted experience the level is below the knight's 3, so this buy adds
            // nothing and spends no gold.
            session.Execute("click Buy 1");
            Assert.DoesNotContain(content.bodyKnight, content.inventory.skinRoots[0].skins);
            Assert.Equal(280, play.Count(content.gold));
        }
    }

    [Fact]
    public void RefreshRollsANewListForTheLevelOnceTheCooldownHasPassed()
    {
        using (Play play = new Play())
        {
            // Level 2 is reached, but the refresh comes inside the cooldown, so the list keeps its
            // potion offers and the timer shows just under an hour.
            Session session = play.Start("type AdminConsole Get_Countable_Experience_100", "wait 3",
                "type AdminConsole Refresh_Shop", "click Shop", "wait 2");

            Assert.Equal(new[] { "PotionOffer", "PotionOffer", "PotionOffer" }, Offers(play));
            Assert.Contains("text RefreshTimer: 0:59:", session.Show());

            // Two hours later by the clock the cooldown was stored with.
            PlayerPrefs.SetString("previousShopStartTime", DateTime.Now.AddHours(-2).ToString());
            // With the stored start two hours back, the refresh rolls the level 2 table: three
            // offers, including Essence and no potion.
            session.Execute("type AdminConsole Refresh_Shop");

            List<string> offers = Offers(play);
            Assert.Equal(3, offers.Count);
            Assert.DoesNotContain("PotionOffer", offers);
            Assert.Contains("EssenceOffer", offers);
            Assert.DoesNotContain("text ItemName: Potion", session.Show());
        }
    }

    [Fact]
    public void ALevelTableOfSkinsAloneRollsItsSkins()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("type AdminConsole Get_Countable_Experience_100", "wait 3");
            // Clearing the level 2 countable offers and telling the list creator leaves only skins
            // to roll.
            session.scene.shopListCreator.levelShopDatas[1].shopData.countableData.Clear();
            session.scene.shopListCreator.OnShopItemCountChanged(1);
            PlayerPrefs.SetString("previousShopStartTime", DateTime.Now.AddHours(-2).ToString());
            session.Execute("type AdminConsole Refresh_Shop");

            Assert.Equal(new[] { "KnightOffer" }, Offers(play));
        }
    }

    [Fact]
    public void ANewRefreshTimeIsTakenAndOneUnderASecondRefreshesOnce()
    {
        using (Play play = new Play())
        {
            ShopTimer timer = play.Start("wait 1").scene.shopTimer;
            FloatVariable refreshTime = ScriptableObject.CreateInstance<FloatVariable>();
            // 7200 s is two hours, so right after it is set the span is over 1.9 h.
            refreshTime.value = 7200f;
            timer.OnRefreshTimeChanged(refreshTime);
            Assert.True(timer.GetRefreshTimerSpan() > TimeSpan.FromHours(1.9));

            // A time under a second gives a zero span.
            refreshTime.value = 0.5f;
            timer.OnRefreshTimeChanged(refreshTime);
            Assert.Equal(TimeSpan.Zero, timer.GetRefreshTimerSpan());
        }
    }

    [Fact]
    public void ARefreshWhileTheGameRunsRollsTheTableForTheLevelReachedSinceLogin()
    {
        using (Play play = new Play())
        {
            play.Start();
            // The cooldown reads the real clock: a second and a half of it is left at the next start.
            PlayerPrefs.SetString("previousShopStartTime", DateTime.Now.AddSeconds(-3598.5).ToString("o"));
            Session later = play.Start("type AdminConsole Get_Countable_Experience_100", "wait 2.5");
            Assert.Equal(2, later.scene.mainLevelSetter.currentLevel.value);
            // The level rises in this session, but the cooldown is still running, so the stored
            // potion list stands.
            Assert.Equal(new[] { "PotionOffer", "PotionOffer", "PotionOffer" }, Offers(play));

            // The open shop's timer finds the cooldown over.
            Thread.Sleep(1500);
            // After 1.5 s of real time the cooldown is over, and opening the shop rolls the level
            // 2 table.
            later.Execute("click Shop");
            Assert.DoesNotContain("PotionOffer", Offers(play));
            Assert.Contains("EssenceOffer", Offers(play));
        }
    }
}
