using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>In play: among the players the match counts as alive.</summary>
    private static bool Alive(Session session, Player player)
    {
        return session.scene.globalStateManager.activePlayers[player.teamNo].Contains(player);
    }

    private static Player[] Team(int teamNo)
    {
        return Object.FindObjectsOfType<Player>().Where(p => p.teamNo == teamNo).ToArray();
    }

    [Fact]
    public void ArenaTimeUpShowsTheEndTableGivesTheRankRewardAndReturnsToTheMenu()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Solo_Arena", "click HelperOk", "wait 3");
            Assert.Contains("text NameHeader: Name", session.Show());
            Player human = Play.Human();
            foreach (Player bot in Object.FindObjectsOfType<Player>().Where(p => p != human))
            {
                bot.Die(human);
            }
            session.Execute("wait 180");

            string end = session.Show();
            Assert.Contains("text Result: TimeUp", end);
            Assert.Contains("text Rank1: 1\ntext Name1: Player\ntext Kills1: 3", end.Replace("\r", ""));
            Assert.Contains("text Reward1: 100 Gold\n50 Experience", end.Replace("\r", ""));
            Assert.Equal(-100f, ((RectTransform)session.scene.scoreboard.transform).anchoredPosition.x);

            session.Execute("click BackToMenu");
            session.Execute("wait 1");
            Assert.Equal(100, play.Count(play.Content.gold));
            Assert.Equal(50, play.Count(play.Content.experience));
            Assert.Same(session.scene.menuStage, session.scene.stageManager.currentStage);
            Assert.Empty(Object.FindObjectsOfType<Player>());
            Assert.Null(GameObject.Find("Solo_ArenaArena(Clone)"));
            Assert.Equal(0f, ((RectTransform)session.scene.scoreboard.transform).anchoredPosition.x);
        }
    }

    [Fact]
    public void TheBossDyingWinsAndLiftsTheLevelEmbargo()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Boss_HRS", "click HelperOk", "wait 3");
            Assert.Equal(6, Object.FindObjectsOfType<Player>().Length);
            Player human = Play.Human();
            Team(1).Single(p => p.name == "Hybrid Rebel Captain").Die(human);
            session.Execute("wait 2");

            Assert.Contains("text Result: BossDefeated", session.Show());
            Assert.True(session.scene.expGainSetter.levelEmbargos.levelEmbargo[0].passed);
            session.Execute("click BackToMenu");
            Assert.Equal(300, play.Count(play.Content.gold));
        }
    }

    [Fact]
    public void TheBossSideLosesWhenAllFiveRunOutOfLives()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Boss_HRS", "click HelperOk", "wait 3");
            Player boss = Team(1).Single();
            foreach (Player player in Team(0))
            {
                player.Die(boss);
            }
            session.Execute("wait 11");
            string board = session.Show();
            Assert.Contains("text Lives1: 1", board);
            Assert.DoesNotContain("text Result:", board);
            Assert.All(Team(0), p => Assert.True(Alive(session, p)));

            foreach (Player player in Team(0))
            {
                player.Die(boss);
            }
            session.Execute("wait 2");
            Assert.Contains("text Result: AllLivesLost", session.Show());
            Assert.False(session.scene.expGainSetter.levelEmbargos.levelEmbargo[0].passed);
            session.Execute("click BackToMenu");
            // The boss leads on kills, so the player is second.
            Assert.Equal(10, play.Count(play.Content.gold));
        }
    }

    [Fact]
    public void InvasionQueuesTheDeadAtTheFountainAndWinsWhenTheEnemiesFallWithDoubleReward()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Team_IOHR", "click HelperOk", "wait 3");
            Assert.Contains("text EnemiesLeft: 2", session.Show());
            Player human = Play.Human();
            Player ally = Team(0).Single(p => p != human);
            Player[] enemies = Team(1);
            ally.Die(enemies[0]);
            session.Execute("wait 0.1");
            Assert.Contains("text Queued1: " + ally.name, session.Show());
            session.Execute("wait 3");
            Assert.DoesNotContain("text Queued1: " + ally.name, session.Show());
            Assert.True(Alive(session, ally));

            foreach (Player enemy in enemies)
            {
                enemy.Die(human);
            }
            session.Execute("wait 2");
            string end = session.Show();
            Assert.Contains("text EnemiesLeft: 0", end);
            Assert.Contains("text Result: EnemiesDefeated", end);
            session.Execute("click DoubleReward");
            session.Execute("click BackToMenu");
            Assert.Equal(300, play.Count(play.Content.gold));
            Assert.Equal(50, play.Count(play.Content.experience));
        }
    }

    [Fact]
    public void InvasionIsLostWhenAnInvaderStrikesThePowerSourceDownOrTheWholeSideIsDead()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Team_IOHR", "click HelperOk");
            play.HoldBots();
            session.Execute("wait 3");
            PowerSource source = Object.FindObjectsOfType<PowerSource>().Single();
            Player invader = Team(1)[0];
            // The invaders see it from where they come in.
            Assert.Contains(source, invader.GetComponent<PlayerStateSetter>().GetStateData(0f, 0f).enemyTargetBuilds);
            invader.transform.position = source.transform.position - invader.body.right * 1.5f;
            for (int i = 0; i < 5; i++)
            {
                invader.controller.skillSetters[0].UseSkill();
                session.Execute("wait 1.5");
            }
            Assert.Contains("text Result: Defeated", session.Show());
            session.Execute("click BackToMenu");
            Assert.Empty(Object.FindObjectsOfType<PowerSource>());

            session.Execute("type AdminConsole LoadMode_Team_IOHR");
            session.Execute("wait 3");
            Assert.DoesNotContain("text Result:", session.Show());
            foreach (Player player in Team(0))
            {
                player.Die(Team(1)[0]);
            }
            session.Execute("wait 2");
            Assert.Contains("text Result: Defeated", session.Show());
        }
    }

    [Fact]
    public void IODeadComeBackAndTheirKillerIsCounted()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Solo_IO", "click HelperOk", "wait 3");
            Player human = Play.Human();
            Player bot = Team(1).Single();
            bot.Die(human);
            session.Execute("wait 1");
            Assert.Contains("text Kills1: 1", session.Show());
            Assert.False(Alive(session, bot));
            session.Execute("wait 10");
            Assert.True(Alive(session, bot));
        }
    }

    [Fact]
    public void TheTestModeRespawnsAtOnceAndGoesStraightBackToTheMenuWithoutRewards()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Dev_Test", "wait 3");
            Player human = Play.Human();
            Player bot = Team(1).Single();
            bot.Die(human);
            Assert.True(Alive(session, bot));
            human.healthSetter.SetHealth(-30f);
            Assert.Equal(0.7f, human.transform.Find("HealthBar").localScale.x, 3);

            session.Execute("wait 18");
            Assert.Same(session.scene.menuStage, session.scene.stageManager.currentStage);
            Assert.Empty(Object.FindObjectsOfType<Player>());
            Assert.Equal(0, play.Count(play.Content.gold));
        }
    }
}
