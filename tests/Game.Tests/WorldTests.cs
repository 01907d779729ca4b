/*
 * Plays whole matches loaded through the admin console and checks the world's rules. These cover
 * pieces that respawn, environment drops, bot loot carried in the backpack and out of the match,
 * and the arena walls that close in. They also cover mining lodes with their chests and respawn,
 * and pooled drops that must not leak into the next match. The helpers load a mode, find bots by
 * their AI controller, deal a deadly blow credited to a striker, and move a player onto a spot
 * before letting the triggers run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Runs the before commands in a new session on play, then loads the mode; before may be empty.
    /// </summary>
    private static Session StartMatch(Play play, string mode, params string[] before)
    {
        Session session = play.Start(before);
        LoadMode(play, session, mode);
        return session;
    }

    private static void LoadMode(Play play, Session session, string mode)
    {
        // A second passes before the mode loads, and the helper dialog is dismissed before the
        // match runs its first three seconds.
        foreach (string command in new[] { "wait 1", "type AdminConsole LoadMode_" + mode, "click HelperOk" })
        {
            session.Execute(command);
        }
        play.HoldBots();
        session.Execute("wait 3");
    }

    private static Player[] Bots()
    {
        // Bots are every Player whose controller is an AIController, so the human is left out.
        return Object.FindObjectsOfType<Player>().Where(p => p.controller is AIController).ToArray();
    }

    /// <summary>A deadly blow from another player, as a skill's damage ends in the health setter.</summary>
    private static void Strike(HealthSetter target, Player striker)
    {
        // 1000 damage is far above any health shown here (the human's is 120), so one call kills;
        // only effectorPlayer is set on the runner to name the striker.
        target.OnGotDamage(new EffectRunner { effectorPlayer = striker }, null, 1000f, false);
    }

    /// <summary>The player steps onto a spot; the next frames' triggers do the rest.</summary>
    private static void StepOn(Session session, Player player, Vector3 spot)
    {
        player.transform.position = spot;
        // A tenth of a second lets the trigger frames run after the teleport.
        session.Execute("wait 0.1");
    }

    [Fact]
    public void AnEatenPieceRespawnsElsewhereAndRaisesTheLevelScore()
    {
        using (Play play = new Play())
        {
            Session session = StartMatch(play, "Solo_Arena");
            Player human = Play.Human();
            Piece[] pieces = Object.FindObjectsOfType<Piece>();
            // Solo Arena lays six pieces, and the global state tracks all six as active.
            Assert.Equal(6, pieces.Length);
            Assert.Equal(6, session.scene.globalStateManager.activePieces.Count);
            // Picks a piece more than 1 unit from every other piece, so stepping onto it touches
            // only that one.
            Piece piece = pieces.First(p => pieces.All(o => o == p || Vector3.Distance(o.transform.position, p.transform.position) > 1f));
            Vector3 spot = piece.transform.position;

            StepOn(session, human, spot);

            // The eaten piece is moved rather than disabled: it is still active, at a new spot.
            Assert.True(piece.gameObject.activeSelf);
            Assert.NotEqual(spot, piece.transform.position);
            Assert.True(human.GetComponent<PlayerLevelSetter>().levelScore >= 1f);
        }
    }

    [Fact]
    public void EachDropPackOfTheWorldIsLaidByItsOwnName()
    {
        using (Play play = new Play())
        {
            Session session = StartMatch(play, "Solo_Arena");
            GlobalStateManager state = session.scene.globalStateManager;

            // Four drops carry enviorementObje, and the healer and instant-buffer lists hold two
            // drops between them.
            Assert.Equal(4, Object.FindObjectsOfType<Drop>().Count(d => d.enviorementObje));
            Assert.Equal(2, state.healerDrops.Count + state.instantBufferDrops.Count);
            Assert.DoesNotContain("Exception", play.output.ToString());
        }
    }

    [Fact]
    public void BotLootIsPickedUpUsedAndCarriedOutOfTheMatch()
    {
        using (Play play = new Play())
        {
            // Three shields are granted and two go into the backpack, so one shield stays in the
            // inventory.
            Session session = StartMatch(play, "Solo_Arena", "type AdminConsole Get_Countable_Shield_3", "click ViewItem", "click AddToBackPack", "click AddToBackPack");
            GameScene scene = session.scene;
            Player human = Play.Human();
            // The human kills two bots in turn, and each leaves loot that the human picks up by
            // stepping on it.
            foreach (Player bot in Bots().Take(2))
            {
                Strike(bot.healthSetter, human);
                session.Execute("wait 0.5");
                // The newest pooled drop is the loot the bot just left.
                Drop loot = scene.dropPooler.activeObjects.Last();
                Assert.True(loot.gameObject.activeSelf);
                StepOn(session, human, loot.transform.position);
                Assert.False(loot.gameObject.activeSelf);
            }

            // The carried shields fill the first slot, the two potions stack in the next.
            session.Execute("click BackPack");
            string screen = session.Show();
            Assert.Contains("image SlotImage: ShieldIcon\ntext SlotCount: 2", screen.Replace("\r", ""));
            Assert.Contains("image SlotImage: PotionIcon\ntext SlotCount: 2", screen.Replace("\r", ""));
            // UseSlot uses the first slot (shields, 2 to 1) and UseSlot 2 the second (potions, 2
            // to 1).
            session.Execute("click UseSlot");
            session.Execute("click UseSlot 2");
            Assert.Equal(1, human.backPack.inventoryItems.Single().dropData.dropItem.count);
            Assert.Equal(1, human.backPack.drops.Single().dropData.dropItem.count);

            int potions = play.Count(play.Content.potion);
            // 180 seconds runs past the match's end; the one unused potion carried out is added to
            // the inventory, and the single shield left returns as one backpack item.
            session.Execute("wait 180");
            Assert.Equal(potions + 1, play.Count(play.Content.potion));
            Assert.Equal(1, scene.backPack.currentPack.inventoryItems.Single().count);
            Assert.DoesNotContain("SlotImage", session.Show());
            Assert.DoesNotContain("Exception", play.output.ToString());
        }
    }

    [Fact]
    public void TheArenaWallsHoldTheHumanInAndPushItAlongAsTheyClose()
    {
        using (Play play = new Play())
        {
            Session session = StartMatch(play, "Solo_Arena");
            Player human = Play.Human();
            // Steered right, into the wall at 12: the body stops at its face.
            session.Execute("mouse 1900 540");
            session.Execute("wait 3");
            // x between 10.9 and 11.01 leaves the body about one unit short of the wall at 12.
            Assert.InRange(human.transform.position.x, 10.9f, 11.01f);

            // Near the end the arena's walls close in from 12 to 10, pushing the body before them.
            session.Execute("wait 170");
            // Every wall's distance from the origin equals 10 to one decimal place.
            Assert.All(Object.FindObjectsOfType<Wall>(), wall => Assert.Equal(10f, wall.transform.position.magnitude, 1));
            // The body keeps about the same one-unit gap, now near 9.
            Assert.InRange(human.transform.position.x, 8.9f, 9.01f);
        }
    }

    [Fact]
    public void AMiningLodeSlashedToNothingGivesPointsAndItsChestToWhoeverPicksItUpAndComesBackForItsTeam()
    {
        using (Play play = new Play())
        {
            Session session = StartMatch(play, "Solo_Mining");
            GameScene scene = session.scene;
            Player human = Play.Human();
            Lode lode = Object.FindObjectsOfType<Lode>()[0];
            // Lodes stand for a team no player is in, so every player's skills reach them.
            Assert.Contains(lode, scene.globalStateManager.activeBuilds[4]);
            float score = human.GetComponent<PlayerLevelSetter>().levelScore;

            // Puts the lode 1.5 units along the human body's right axis, within reach of the Q
            // skill as the health drop shows.
            human.transform.position = lode.transform.position - human.body.right * 1.5f;
            session.Execute("key Q");
            session.Execute("wait 1.5");
            // The first Q only wounds the lode; the second breaks it and removes it from
            // activeBuilds.
            Assert.True(lode.healthSetter.health < lode.healthSetter.maxHealth);
            session.Execute("key Q");
            session.Execute("wait 0.5");
            Assert.False(lode.gameObject.activeSelf);
            Assert.DoesNotContain(lode, scene.globalStateManager.activeBuilds[4]);
            // Breaking a lode gives its breaker 5 level score.
            Assert.Equal(score + 5f, human.GetComponent<PlayerLevelSetter>().levelScore);

            Drop chest = scene.dropPooler.activeObjects.Single();
            session.Execute("wait 0.5");
            StepOn(session, human, chest.transform.position);
            // The picked-up chest goes not into the backpack but into the match countables, as one
            // entry of 10.
            Assert.Empty(human.backPack.drops);
            Assert.Equal(10, Assert.Single(scene.inGameCountables.countables).count);

            session.Execute("wait 15");
            // Fifteen seconds later the lode is active again, back at full health and listed once
            // more.
            Assert.True(lode.gameObject.activeSelf);
            Assert.Equal(lode.healthSetter.maxHealth, lode.healthSetter.health);
            Assert.Contains(lode, scene.globalStateManager.activeBuilds[4]);

            // A chest that a bot picks up is the bot's, not the human's.
            Player bot = Bots()[0];
            Strike(lode.healthSetter, bot);
            session.Execute("wait 0.5");
            StepOn(session, bot, scene.dropPooler.activeObjects.Single(d => d.gameObject.activeSelf).transform.position);
            // The bot's pickup leaves the match countables at the human's single entry.
            Assert.Single(scene.inGameCountables.countables);

            // The chest's essence reaches the inventory once the menu is back, and only once.
            session.Execute("wait 164");
            session.Execute("click BackToMenu");
            // Back in the menu the 10 essence reaches the inventory and the match countables are
            // emptied, so nothing can be added twice.
            Assert.Equal(10, play.Count(play.Content.essence));
            Assert.Empty(scene.inGameCountables.countables);
            Assert.DoesNotContain("Exception", play.output.ToString());
        }
    }

    [Fact]
    public void ALodeBrokenAfterTheArenaEndsLeavesNoDropInTheNextMatch()
    {
        using (Play play = new Play())
        {
            Session session = StartMatch(play, "Solo_Arena");
            // Raising timeIsUp ends the arena at once, so the lode below is broken after the end.
            session.scene.timeIsUp.Raise();
            session.Execute("wait 1");
            Strike(Object.FindObjectOfType<Lode>().healthSetter, Bots()[0]);
            session.Execute("wait 0.5");
            Drop chest = session.scene.dropPooler.activeObjects.Single();
            Vector3 spot = chest.transform.position;
            session.Execute("click BackToMenu");
            LoadMode(play, session, "Solo_Mining");
            // Loading the next mode destroyed the chest left from the last match; Unity's null
            // equality shows it.
            Assert.True(chest == null);

            // Whatever lay on the spot is picked up, then lodes break more often than the pool has drops.
            StepOn(session, Play.Human(), spot);
            Lode[] lodes = Object.FindObjectsOfType<Lode>();
            // Every lode is broken, then after 15.5 seconds one is broken again, asking for more
            // drops than the pool held before.
            foreach (Lode lode in lodes)
            {
                Strike(lode.healthSetter, Bots()[0]);
            }
            session.Execute("wait 15.5");
            Strike(lodes[0].healthSetter, Bots()[0]);
            // The last drop handed out is active, and no exception was logged.
            Assert.True(session.scene.dropPooler.activeObjects.Last().gameObject.activeSelf);
            Assert.DoesNotContain("Exception", play.output.ToString());
        }
    }

    [Fact]
    public void ALodeBrokenJustBeforeTheEndIsNotLaidInTheNextMatchsWorld()
    {
        using (Play play = new Play())
        {
            Session session = StartMatch(play, "Solo_Mining");
            // A bot breaks a lode and the match ends straight after; the following Solo IO match
            // then runs 15 seconds, about as long as a lode took to return in the mining test,
            // without any exception.
            Strike(Object.FindObjectOfType<Lode>().healthSetter, Bots()[0]);
            session.scene.timeIsUp.Raise();
            session.Execute("wait 1");
            session.Execute("click BackToMenu");
            LoadMode(play, session, "Solo_IO");
            session.Execute("wait 15");
            Assert.DoesNotContain("Exception", play.output.ToString());
        }
    }

    [Fact]
    public void DeathThrowsDropOnDieLootForgetsRemoveOnDieAndKeepsTheCarriedPack()
    {
        using (Play play = new Play())
        {
            // One shield goes into the backpack before the match.
            Session session = StartMatch(play, "Solo_Arena", "type AdminConsole Get_Countable_Shield_1", "click ViewItem", "click AddToBackPack");
            GameScene scene = session.scene;
            Player human = Play.Human();
            Player bot = Bots()[0];
            Strike(bot.healthSetter, human);
            session.Execute("wait 0.5");
            // The loot the killed bot left is picked up first.
            StepOn(session, human, scene.dropPooler.activeObjects.Single().transform.position);
            // Gold lying in the arena: picked up, and laid again elsewhere.
            Drop gold = Object.FindObjectsOfType<Drop>().First(d => d.enviorementObje);
            Vector3 spot = gold.transform.position;
            StepOn(session, human, spot);
            Assert.True(gold.gameObject.activeSelf);
            Assert.NotEqual(spot, gold.transform.position);
            // The backpack carries two drops: the bot's loot and the gold.
            Assert.Equal(2, human.backPack.drops.Count);

            // Another bot kills the human.
            Strike(human.healthSetter, Bots().First(p => p != bot));

            // Death empties the carried drops but keeps the shield brought from the inventory.
            Assert.Empty(human.backPack.drops);
            Assert.Single(human.backPack.inventoryItems);
            // Exactly one pooled drop is active, and it is the potion thrown at death.
            Drop thrown = scene.dropPooler.activeObjects.Single(d => d.gameObject.activeSelf);
            Assert.Same(play.Content.potion, thrown.dropData.dropItem.collectableType);
        }
    }
}
