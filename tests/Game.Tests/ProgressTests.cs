/*
 * Checks the progress a player keeps between sessions: experience and levels, mode unlocks,
 * achievements and their rewards. Each test starts a session through Play and feeds it
 * admin-console commands that grant experience, gold or achievement scores. It then reads the
 * session's rendered screen text and the counts and data held in the Play's content. Calling
 * Play.Start again on the same Play begins a later session, which is how saved progress is
 * checked. Some tests raise scene events directly in place of the match timer or the boss rule.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void ExperienceRaisesTheLevelWhichUnlocksModesWhoseHelperShowsOnFirstPlay()
    {
        using (Play play = new Play())
        {
            // The 150 experience granted raises level 1 to 2 with 50 left over, so the first level
            // costs 100.
            Session session = play.Start("type AdminConsole Get_Countable_Experience_150", "wait 5", "click PlayButton");

            // Carriage returns are stripped so that the multi-line Contains checks match on \n
            // line ends alone.
            string screen = session.Show().Replace("\r", "");
            Assert.Contains("text LevelText: Level: 2", screen);
            // At level 2 Solo_Mining is open and listed just before Boss_HRS, which is still
            // locked.
            Assert.Contains("button Solo_Mining\nbutton Boss_HRS (locked)\n", screen);
            Assert.Equal(50, play.Count(play.Content.experience));

            session.Execute("click Solo_Mining");
            // Clicking a mode for the first time shows its helper (mode index 2 here) and leaves
            // the mode menu.
            Assert.True(session.scene.modeHelperSetter.modes[2].helperObject.activeSelf);
            Assert.DoesNotContain("button Solo_Mining", session.Show());
        }
    }

    [Fact]
    public void AchievementsCountFlagCollectAndSave()
    {
        using (Play play = new Play())
        {
            // Four Solo IO kills pass the first kill tier, which needs 3, with one kill to spare.
            Session session = play.Start("type AdminConsole Get_Score_Solo_IO_Kills_4", "click OpenAchievements");

            string screen = session.Show().Replace("\r", "");
            Assert.Contains("text AchievementsReady: Achievement ready", screen);
            // Solo IO is flagged Tier ready, while the Solo Mining entry after it has no Ready
            // line before its button.
            Assert.Contains("text ModeName: Solo IO\ntext Ready: Tier ready\nbutton AchievementMode\ntext ModeName: Solo Mining\nbutton", screen);

            // The second AchievementMode button opens the Solo IO roots.
            session.Execute("click AchievementMode 2");
            Assert.Contains("text Condition: Kill 3 enemies\nbar Progress: 3/3\ntext Score: 4", session.Show().Replace("\r", ""));

            // Collecting pays the tier's 100 gold and moves to the next tier, which needs 5 more;
            // the spare kill carries over as 1/5.
            session.Execute("click Collect");
            Assert.Equal(100, play.Count(play.Content.gold));
            Assert.Contains("text Condition: Kill 5 more enemies\nbar Progress: 1/5", session.Show().Replace("\r", ""));
            Assert.DoesNotContain("Achievement ready", session.Show());
            // Collected progress is written to a per-mode file in the Play's folder.
            Assert.True(File.Exists(Path.Combine(play.folder, "Solo_IO.achievement")));
        }
    }

    [Fact]
    public void AchievementsGainedInAMatchShowAtItsEndAndPayOnceWhenCollected()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Solo_IO", "click HelperOk", "wait 3");
            Assert.DoesNotContain("Description", session.Show());
            // The human kills every other player, which counts toward the kill tier and the win.
            Play.HumanKillsTheOthers();
            // What the rule's timer raises at 180 s.
            session.scene.timeIsUp.Raise();
            session.Execute("wait 2");

            // The end screen shows the achievements gained one at a time, stepping on with
            // NextAchievement.
            Assert.Contains("text Description: Kill 3 enemies\ntext RewardName: 100 Gold", session.Show().Replace("\r", ""));
            session.Execute("click NextAchievement");
            Assert.Contains("text Description: Win a match\ntext RewardName: 50 Gold", session.Show().Replace("\r", ""));
            session.Execute("click BackToMenu");
            // Leaving for the menu pays 120 gold, and the kill tier's 100 is paid only by Collect,
            // bringing the total to 220.
            Assert.Equal(120, play.Count(play.Content.gold));

            session.Execute("click OpenAchievements");
            session.Execute("click AchievementMode 2");
            session.Execute("click Collect");
            Assert.Equal(220, play.Count(play.Content.gold));
        }
    }

    [Fact]
    public void AnInvasionLifeStillRunningPast90SecondsAtTheEndCountsAsSurvived()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Team_IOHR", "click HelperOk", "wait 1");
            // Bots are held so that the human's single life lasts through the 95 s wait, past the
            // 90 s mark.
            play.HoldBots();
            session.Execute("wait 95");
            // What the rule's timer raises at 180 s.
            session.scene.timeIsUp.Raise();
            session.Execute("wait 2");

            // Root 2 of mode 4 counts the one life that was survived.
            Assert.Equal(1, play.Content.achievementData.modes[4].roots[2].currentScore);
        }
    }

    [Fact]
    public void EmbargoHoldsTheLevelUntilItsEventAndTheLastLevelCapsIt()
    {
        using (Play play = new Play())
        {
            // Of 1000 experience, the embargo lets the level reach only 3, with 300 counted toward
            // the next level.
            Session session = play.Start("type AdminConsole Get_Countable_Experience_1000", "wait 8");
            MainLevelSetter level = session.scene.mainLevelSetter;
            Assert.Equal(3, level.currentLevel.value);
            Assert.Equal(300, play.Count(play.Content.experience));

            // What the boss rule raises on a win.
            session.scene.canPassLevel.Raise(Content.Text("BossDefeated"));
            // With the embargo passed, 2000 more experience lifts the level to 5, the last level,
            // where the count stays at 500.
            session.Execute("type AdminConsole Get_Countable_Experience_2000");
            session.Execute("wait 8");

            Assert.Equal(5, level.currentLevel.value);
            Assert.Equal(500, play.Count(play.Content.experience));
            Assert.Contains("text LevelText: Level: 5", session.Show());
        }
    }

    [Fact]
    public void ATiersRewardIsCollectedOnceAndAFinishedRootLocks()
    {
        using (Play play = new Play())
        {
            // Nine kills: the first tier takes 3 and the second 5, leaving 1, so the third Collect
            // finds the root finished and pays nothing.
            Session session = play.Start("type AdminConsole Get_Score_Solo_IO_Kills_9", "click OpenAchievements",
                "click AchievementMode 2", "click Collect", "click Collect", "click Collect");

            // Only the first tier pays gold, 100; the second tier pays the Champion title.
            Assert.Equal(100, play.Count(play.Content.gold));
            Assert.Equal(new[] { play.Content.champion }, play.Content.inventory.titles);
            AchievementRoot kills = play.Content.achievementData.modes[1].roots[0];
            Assert.Equal(2, kills.currentLevel);
            Assert.Equal(1, kills.currentScore);
            Assert.Contains("text Completed: All tiers collected", session.Show());
        }
    }

    [Fact]
    public void AchievementProgressLoadsOnALaterStart()
    {
        using (Play play = new Play())
        {
            // Two wins, then the second Collect button collects the wins tier, which pays 50 gold.
            play.Start("type AdminConsole Get_Score_Solo_IO_Wins_2", "click OpenAchievements", "click AchievementMode 2", "click Collect 2");
            // A second Start on the same Play begins a new session that has to load the stored
            // progress.
            Session later = play.Start("click OpenAchievements", "click AchievementMode 2");

            AchievementRoot wins = play.Content.achievementData.modes[1].roots[1];
            // The first wins tier uses 1 of the 2 wins, leaving 1 toward the next tier's 3.
            Assert.Equal(1, wins.currentLevel);
            Assert.Equal(1, wins.currentScore);
            Assert.Contains("text Condition: Win 3 more matches\nbar Progress: 1/3", later.Show().Replace("\r", ""));
            Assert.Equal(50, play.Count(play.Content.gold));
        }
    }

    [Fact]
    public void AModesHelperShowsOnItsFirstPlayOnly()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("click PlayButton", "click Solo_Arena");
            // On a first play the helper shows and the match timer has not started.
            Assert.True(session.scene.modeHelperSetter.modes[0].helperObject.activeSelf);
            Assert.False(session.scene.gameRuleInterface.timerStarted);

            Session later = play.Start();
            // The rule the match's Game sets for the mode.
            GameRule_Test rule = ScriptableObject.CreateInstance<GameRule_Test>();
            rule.timerEvents.Add(new TimerEvents { time = 60, gameEvent = ScriptableObject.CreateInstance<GameEvent>() });
            // The rule is set before the mode is clicked, so the match starts on it; with the
            // helper already seen, the timer runs at once.
            later.scene.gameRuleInterface.SetGameRule(rule);
            later.Execute("click PlayButton");
            later.Execute("click Solo_Arena");

            Assert.False(later.scene.modeHelperSetter.modes[0].helperObject.activeSelf);
            Assert.True(later.scene.gameRuleInterface.timerStarted);
        }
    }
}
