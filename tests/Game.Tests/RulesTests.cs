using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    private static Player Human()
    {
        return Object.FindObjectsOfType<Player>().Single(p => p.controller is HumanController);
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
            Player human = Human();
            foreach (Player bot in Object.FindObjectsOfType<Player>().Where(p => p != human))
            {
                bot.Die(human);
            }
            session.Execute("wait 178");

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
}
