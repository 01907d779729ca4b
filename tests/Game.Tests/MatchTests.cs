/*
 * Arena match tests. Loading Solo_Arena places one human and fifteen bots with their skills,
 * health and a running timer. A second arena keeps bot names unique, and closing during a skill
 * effect logs no exception. Unknown weapon or skill names in a team setup disarm only that player.
 * A match begun right after an early end counts its time once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void LoadingAModeSetsTheArenaPlayersAndTimer()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Solo_Arena", "click HelperOk");
            play.HoldBots();
            session.Execute("wait 3");
            GameScene scene = session.scene;

            Assert.Same(scene.gameStage, scene.stageManager.currentStage);
            Player[] players = Object.FindObjectsOfType<Player>();
            Assert.Equal(16, players.Length);
            Assert.Single(players, p => p.controller is HumanController && p.name == "Player");
            Assert.Equal(15, players.Count(p => p.controller is AIController));
            // The human carries five skills, every bot starts with Slash first, and all have 100
            // health.
            Assert.All(players, p => Assert.True(p.gameStarted && (p.controller is HumanController ? p.skills.Count == 5 : p.skills[0] == scene.slash) && p.healthSetter.health == 100f));
            Assert.Equal(16, scene.globalStateManager.activePlayers.Sum(team => team.Count));
            // About 3 s into the 180 s timer it reads 177, and Show lists one body per player.
            Assert.Contains("text Timer: 177", session.Show());
            Assert.Equal(16, session.Show().Split("body ").Length - 1);
        }
    }

    [Fact]
    public void TwoArenasInARowKeepEveryBotNamedAndTheMatchClosesCleanly()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Solo_Arena", "click HelperOk", "wait 1");
            // What the rule's timer raises at 180 s.
            session.scene.timeIsUp.Raise();
            session.Execute("wait 1");
            // The human stands on a piece as the menu comes back: nothing is laid again for a world that is gone.
            Play.Human().transform.position = Object.FindObjectOfType<Piece>().transform.position;
            // Menu and a second load: 16 distinct names mean no bot was left unnamed or repeated.
            session.Execute("click BackToMenu");
            session.Execute("type AdminConsole LoadMode_Solo_Arena");
            session.Execute("wait 3");

            Player[] players = Object.FindObjectsOfType<Player>();
            Assert.Equal(16, players.Select(p => p.name).Distinct().Count());
            // A fire still burning on a bot as the game closes.
            play.HoldBots();
            Player bot = players.First(p => p.controller is AIController);
            // The bot is placed 2 units along the human body's right axis before E is pressed.
            bot.transform.position = Play.Human().transform.position + Play.Human().body.right * 2f;
            session.Execute("key E");
            session.Execute("wait 0.7");
            session.Close();
            // An exception logged while the session closes would appear in the captured output.
            Assert.DoesNotContain("Exception", play.output.ToString());
        }
    }

    [Fact]
    public void APlayerWithoutItsWeaponOrASkillOfItsPackLeavesTheOthersArmed()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1");
            GameScene scene = session.scene;
            // The first mode's team setups are edited before loading, and the assertions below
            // rely on the arena using them.
            PlayerTypes arena = scene.game.gameModes[0].playerTypes;
            // Axe names no known weapon, so team 1's player ends with no skills at all.
            arena.teams[1].players[0].weapon = Content.Text("Axe");
            ActiveSkillsPack pack = Content.Asset<ActiveSkillsPack>("NovaPack");
            // Nova has no skill behind it, so team 2 gets only Slash from this pack.
            pack.activeSkillNames.AddRange(new[] { Content.Text("Nova"), scene.slash.skillName });
            arena.teams[2].players[0].activeSkillPacks = new System.Collections.Generic.List<ActiveSkillsPack> { pack };
            session.Execute("type AdminConsole LoadMode_Solo_Arena");
            session.Execute("click HelperOk");
            play.HoldBots();
            session.Execute("wait 2");

            Player[] players = Object.FindObjectsOfType<Player>();
            Assert.Empty(players.Single(p => p.teamNo == 1).skills);
            Assert.Equal(new[] { scene.slash }, players.Single(p => p.teamNo == 2).skills);
            // Teams above 3 keep the default Slash.
            Assert.All(players.Where(p => p.teamNo > 3), p => Assert.Equal(scene.slash, p.skills[0]));
        }
    }

    [Fact]
    public void AMatchBegunRightAfterAnEarlyEndCountsItsTimeOnce()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Solo_Arena", "click HelperOk", "wait 1.5");
            Play.HumanKillsTheOthers();
            // The last one standing ends the match a little later, between two of the timer's ticks.
            session.Execute("wait 4.1");
            session.Execute("click BackToMenu");
            session.Execute("type AdminConsole LoadMode_Solo_Arena");
            session.Execute("wait 3.05");

            // 177 after 3.05 s means three ticks down from 180, so the earlier match's time did
            // not also count against this one.
            Assert.Contains("text Timer: 177", session.Show());
        }
    }
}
