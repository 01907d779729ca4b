/*
 * Play-through tests for used boosters, the watch-ad reward and its cooldown, ranks and season
 * teams, ranked match history, the exit question, and boosters and double rewards tied to modes.
 * Each test opens a Play and drives a Session through text commands such as click, type, key and
 * wait. It then checks scene objects and the text returned by Show. Calling Start again on the
 * same Play begins a later session, which is how saved state is checked, and play.session follows
 * the newest start.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class ExtrasTests
{
    [Fact]
    public void UsedBoostersAreCountedSavedAndShown()
    {
        using (Play play = new Play())
        {
            // Get_Countable_GoldBooster_2 grants two gold boosters, so using one leaves 1 in the
            // inventory and shows the gold booster as active.
            play.Start("wait 1", "type AdminConsole Get_Countable_GoldBooster_2", "click ViewItem", "click Use");
            Assert.Equal(1, play.Count(play.session.scene.goldBoosterItem.collectableType));
            Assert.Contains("text GoldBooster: Gold booster", play.session.Show());

            // A later start with only a wait checks that the used booster came back as a count of
            // 1. It also checks that no essence booster shows, since none was used.
            Session later = play.Start("wait 1");

            Assert.Equal(1, later.scene.boosterManager.goldBoostersCount);
            Assert.Contains("text GoldBooster: Gold booster", later.Show());
            Assert.DoesNotContain("EssenceBooster", later.Show());
        }
    }

    [Fact]
    public void WatchingAnAdGivesTheLevelRewardOnceUntilItsCooldownEnds()
    {
        using (Play play = new Play())
        {
            // The second WatchAd click lands on a locked button, so gold stays at the single level
            // reward of 100.
            play.Start("wait 1", "click WatchAd", "click WatchAd");

            Assert.Equal(100, play.Count(play.Content.gold));
            Assert.Contains("button WatchAd (locked)", play.session.Show());
            // The cooldown reads the real clock: a second and a half of it is left at the next start.
            PlayerPrefs.SetString("previousAdvertisementStartTime", DateTime.Now.AddSeconds(-1798.5).ToString("o"));
            // With 1798.5 s already gone the button is still locked at this start, so the click
            // adds nothing and gold stays 100.
            Session later = play.Start("click WatchAd");
            Assert.Equal(100, play.Count(play.Content.gold));
            Assert.Contains("button WatchAd (locked)", later.Show());

            // It ends during a match, and the return to the menu offers the ad again.
            Thread.Sleep(1500);
            // Dev_Test runs a match while the cooldown's last 1.5 s pass, and 21 s of waiting is
            // expected to end it back on the menu stage.
            later.Execute("type AdminConsole LoadMode_Dev_Test");
            later.Execute("wait 21");
            Assert.Same(later.scene.menuStage, later.scene.stageManager.currentStage);
            // The trailing newline, with carriage returns removed, makes this match only the
            // unlocked button and not the "(locked)" form.
            Assert.Contains("button WatchAd\n", later.Show().Replace("\r", ""));
        }
    }

    [Fact]
    public void ReachingANewLeagueNamesAndSavesTheSeasonTeamsAndTheRank()
    {
        using (Play play = new Play())
        {
            play.Start("wait 1");
            // The season name before any league change, for comparison once Diamond is reached.
            string firstSeason = play.session.scene.rankTeamIO.currentSeasonTeams.name;
            play.session.Execute("click RankUp");
            play.session.Execute("click RankUp");
            Assert.Contains("text Rank: Bronze 1", play.session.Show());
            // The third step leaves Bronze 1 for Diamond 3. This league change gives the season
            // teams a new name and writes RankTeams.dat into the play's folder.
            play.session.Execute("click RankUp");
            string shown = play.session.Show();

            Assert.Contains("text Rank: Diamond 3", shown);
            Assert.NotEqual(firstSeason, play.session.scene.rankTeamIO.currentSeasonTeams.name);
            Assert.True(File.Exists(Path.Combine(play.folder, "RankTeams.dat")));
            // Only the first line from the opponents text onward is kept, so the later start can
            // be checked to show the same saved opponents.
            string opponents = shown.Substring(shown.IndexOf("text Opponents:")).Split('\n')[0];
            string later = play.Start("wait 1").Show();
            Assert.Contains("text Rank: Diamond 3", later);
            Assert.Contains(opponents, later);

            // A tier step inside Diamond is saved too: after another start the rank reads Diamond
            // 2.
            play.session.Execute("click RankUp");
            Assert.Contains("text Rank: Diamond 2", play.Start("wait 1").Show());
        }
    }

    [Fact]
    public void RankedMatchesAgainstTheSeasonsTeamsAreKeptInItsHistory()
    {
        using (Play play = new Play())
        {
            // Two ranked matches in the same season give each entrant two match ranks.
            for (int match = 0; match < 2; match++)
            {
                // Renamed before the second match, the human keeps its entry.
                Session session = play.Start("wait 1", "type NameField " + (match == 0 ? "Player" : "Zed"), "click PlayRanked", "wait 3");
                PlayerTypes season = session.scene.rankTeamIO.currentSeasonTeams;
                // Team 0 is the human, so the first player names of the other season teams must be
                // exactly the bots in the scene.
                Assert.Equal(season.teams.Skip(1).Select(t => t.players[0].mobName.value), UnityEngine.Object.FindObjectsOfType<Player>().Where(p => p != Play.Human()).Select(p => p.name));
                // What the rule's timer raises at 180 s.
                session.scene.timeIsUp.Raise();
                session.Execute("wait 2");
                session.Execute("click BackToMenu");
            }

            // There are four entries of two ranks each, so the rename made no extra entry. The
            // second match's ranks are 1 to 4, each used once.
            RankTeamScores history = play.Start("wait 1").scene.rankScoresHolder.rankTeamScores;
            Assert.Equal(4, history.playerScores.Count);
            Assert.All(history.playerScores, p => Assert.Equal(2, p.matchRanks.Count));
            Assert.Equal(new[] { 1, 2, 3, 4 }, history.playerScores.Select(p => p.matchRanks[1]).OrderBy(r => r));
            // The history still shows the human under the first name, Player, not Zed.
            Assert.Contains("text RankHistory: Player ", play.session.Show());

            // Three steps up from the start reach Diamond 3, a league change, which empties every
            // entry's match ranks.
            for (int i = 0; i < 3; i++) play.session.Execute("click RankUp");
            Assert.All(play.session.scene.rankScoresHolder.rankTeamScores.playerScores, p => Assert.Empty(p.matchRanks));
        }
    }

    [Fact]
    public void EscapeAsksAndLeavingQuits()
    {
        using (Play play = new Play())
        {
            // Escape opens a question instead of quitting. Stay closes it and leaves the game
            // running.
            play.Start("wait 1", "key Escape");
            Assert.Contains("text ExitQuestion: Leave the game?", play.session.Show());
            play.session.Execute("click Stay");
            Assert.DoesNotContain("ExitQuestion", play.session.Show());
            Assert.False(Application.isQuitting);

            // Only Leave, after a second Escape, sets Application.isQuitting.
            play.session.Execute("key Escape");
            play.session.Execute("click Leave");
            Assert.True(Application.isQuitting);
        }
    }

    [Fact]
    public void RankStopsAtTheEndsAndOnlyALeagueChangeDrawsNewNames()
    {
        using (Play play = new Play())
        {
            // RankDown at the start still leaves Bronze 3, so the rank stops at its lower end.
            play.Start("wait 1", "click RankDown");
            PlayerRankSetter rank = play.session.scene.rankSetter;
            NicknamesData pool = play.session.scene.rankTeamCreator.rankNicknameData;
            Assert.Equal((League.Bronze, 3), (rank.playerRankData.league, rank.playerRankData.tier));
            // The pool holds 9 names here, and each league change below takes 3 of them.
            Assert.Equal(9, pool.names.Count);

            // Five steps reach Diamond 1 (Bronze 2, Bronze 1, Diamond 3, Diamond 2, Diamond 1), so
            // the last two clicks change nothing. Only the Bronze-to-Diamond step drew names,
            // taking the pool from 9 to 6.
            for (int i = 0; i < 7; i++) play.session.Execute("click RankUp");
            Assert.Equal((League.Diamond, 1), (rank.playerRankData.league, rank.playerRankData.tier));
            Assert.Equal(6, pool.names.Count);

            // The steps go Diamond 2, Diamond 3, then Bronze 1: one league change, so the pool
            // drops from 6 to 3.
            for (int i = 0; i < 3; i++) play.session.Execute("click RankDown");
            Assert.Equal((League.Bronze, 1), (rank.playerRankData.league, rank.playerRankData.tier));
            Assert.Equal(3, pool.names.Count);
            PlayerTypes teams = play.session.scene.rankTeamIO.currentSeasonTeams;
            // Teams 1 to 3 get three different drawn names.
            Assert.Equal(3, new[] { teams.teams[1].players[0].mobName.value, teams.teams[2].players[0].mobName.value,
                teams.teams[3].players[0].mobName.value }.Distinct().Count());
        }
    }

    [Fact]
    public void TheAdRewardFollowsTheLevelAndStopsAboveFifteen()
    {
        // Each case uses its own Play: level 5 gives 100 gold, 6 gives 250, 15 gives 20 essence,
        // and 16 gives nothing.
        foreach ((int level, int gold, int essence) in new[] { (5, 100, 0), (6, 250, 0), (15, 0, 20), (16, 0, 0) })
        {
            using (Play play = new Play())
            {
                play.Start("wait 1");
                // The level is set after the start and just before the click, so the reward
                // follows the level at click time.
                play.session.scene.mainLevelSetter.currentLevel.value = level;
                play.session.Execute("click WatchAd");

                Assert.Equal(gold, play.Count(play.Content.gold));
                Assert.Equal(essence, play.Count(play.Content.essence));
                // The button locks even at level 16, where no reward is paid.
                Assert.Contains("button WatchAd (locked)", play.session.Show());
            }
        }
    }

    [Fact]
    public void BoostersAndDoubleRewardApplyToTheirModesOnly()
    {
        using (Play play = new Play())
        {
            play.Start("wait 1");
            GameScene scene = play.session.scene;
            BoosterManager boosters = scene.boosterManager;
            // One gold and one essence booster become active before any mode is chosen.
            scene.goldBoosterUsed.Raise();
            scene.essenceBoosterUsed.Raise();

            // Neither booster applies to Team_IOHR, so decreasing there spends nothing and the
            // counts stay (1, 1).
            scene.openMode.Raise(play.Content.modeNames.Find(m => m.value == "Team_IOHR"));
            Assert.False(boosters.BoosterExistsForMode());
            boosters.DecreaseBoosterCount();
            Assert.Equal((1, 1), (boosters.goldBoostersCount, boosters.essenceBoosterCount));

            // The gold booster applies to Solo_IO and is spent, going from 1 to 0. The essence
            // booster does not apply there, so afterwards no booster exists for the mode.
            scene.openMode.Raise(play.Content.modeNames.Find(m => m.value == "Solo_IO"));
            Assert.True(boosters.BoosterExistsForMode());
            boosters.DecreaseBoosterCount();
            Assert.Equal((0, 1), (boosters.goldBoostersCount, boosters.essenceBoosterCount));
            Assert.False(boosters.BoosterExistsForMode());

            // At game end the offer shows unless the mode is banned; a watched ad doubles the reward
            // until the next mode is chosen.
            scene.modeDoubleRewardAllower.OnGameEnd();
            Assert.True(scene.modeDoubleRewardAllower.doubleRewardObje.activeSelf);
            scene.gameEndAdBooster.WatchAdvertisement();
            Assert.True(boosters.GetDoubleReward());
            Assert.False(scene.modeDoubleRewardAllower.doubleRewardObje.activeSelf);
            // Choosing another mode clears the doubled reward, and at the end of a Boss_HRS game
            // the offer stays hidden.
            scene.openMode.Raise(play.Content.modeNames.Find(m => m.value == "Boss_HRS"));
            Assert.False(boosters.GetDoubleReward());
            scene.modeDoubleRewardAllower.OnGameEnd();
            Assert.False(scene.modeDoubleRewardAllower.doubleRewardObje.activeSelf);
        }
    }
}
