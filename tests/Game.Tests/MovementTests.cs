/*
 * Drives a started solo arena match through the Play harness and checks how a held mouse steers
 * the human: its direction, turning, speed, and what stops it. Each test gets its match from
 * StartMatch, which holds the bots so that only the human moves. The tests then issue mouse,
 * release and wait commands through the session and compare transforms read before and after each
 * timed wait. Effect-setter calls with freshly created Prohibitor, Buff and BaseStat assets change
 * the human's movement partway through a match.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MovementTests
{
    /// <summary>A started match; the tests hold the mouse up and to the right of the screen centre.</summary>
    private static Player StartMatch(Play play)
    {
        // Loads the arena mode from the admin console and closes the mode's helper so the match
        // can run.
        play.Start("wait 1", "type AdminConsole LoadMode_Solo_Arena", "click HelperOk");
        // Bots are held before the two-second wait so their positions stay fixed; the first test
        // compares them before and after the human moves.
        play.HoldBots();
        play.session.Execute("wait 2");
        return Play.Human();
    }

    [Fact]
    public void HoldingTheMouseMovesAndTurnsTheHumanUntilReleasedOrDead()
    {
        using (Play play = new Play())
        {
            Player human = StartMatch(play);
            Vector3 start = human.transform.position;
            Player[] bots = Object.FindObjectsOfType<Player>().Where(p => p != human).ToArray();
            Vector3[] botsAt = bots.Select(b => b.transform.position).ToArray();

            // Measured from the centre (960, 540), this point is 440 px right and 440 px up, a 45°
            // direction, which the 44–46° body angle check reads.
            play.session.Execute("mouse 1400 980");
            play.session.Execute("wait 1");
            Vector3 moved = human.transform.position - start;
            // At about 3 units a second, one second moves the human 3 units; along 45° that is
            // about 2.12 on each axis, above the 1.8 and 1.5 bounds checked below.
            Assert.Equal(3f, moved.magnitude, 1);
            // The mouse gives a direction of unit length whatever the camera's depth.
            Assert.Equal(1f, play.session.scene.mouseController.inputVector.magnitude, 3);
            Assert.True(moved.x > 1.8f && moved.y > 1.5f);
            Assert.InRange(human.body.eulerAngles.z, 44f, 46f);
            // The camera follows the human on x, matching it exactly.
            Assert.Equal(human.transform.position.x, play.session.scene.mainCamera.transform.position.x);
            Assert.Equal(botsAt, bots.Select(b => b.transform.position).ToArray());

            // The human stops as soon as the mouse is released: the position read right after
            // release is the same one second later.
            play.session.Execute("release");
            Vector3 stopped = human.transform.position;
            play.session.Execute("wait 1");
            Assert.Equal(stopped, human.transform.position);

            // Dead, the human is steered no more: the mouse to its right neither moves nor turns it.
            human.Die(bots[0]);
            // Straight right of centre would turn a steered body to 0°; the check below finds it
            // still near 45°.
            play.session.Execute("mouse 1400 540");
            play.session.Execute("wait 1");
            Assert.Equal(stopped, human.transform.position);
            Assert.InRange(human.body.eulerAngles.z, 44f, 46f);

            // A second after death a drag pans the camera against it, by the share of the screen dragged.
            Transform camera = play.session.scene.mainCamera.transform;
            play.session.Execute("release");
            // The press at the centre is the drag's start, and the camera x is read only after it,
            // so the check measures the drag alone.
            play.session.Execute("mouse 960 540");
            play.session.Execute("wait 0.1");
            float cameraX = camera.position.x;
            play.session.Execute("mouse 1160 540");
            play.session.Execute("wait 0.1");
            // A 200 px drag to the right on a 1920 px wide screen moves the camera 200/1920 ≈
            // 0.104 units left.
            Assert.Equal(cameraX - 200f / 1920f, camera.position.x, 3);
        }
    }

    [Fact]
    public void AMoveProhibitorHoldsTheHumanUntilItIsRemoved()
    {
        using (Play play = new Play())
        {
            Player human = StartMatch(play);
            play.session.Execute("mouse 1400 980");
            Prohibitor prohibitor = ScriptableObject.CreateInstance<Prohibitor>();
            prohibitor.moveProhibitor = true;
            // Passing true applies the prohibitor to the human; the same call with false lifts it
            // below.
            human.effectSetter.MoveProhibitor(null, prohibitor, true);
            Vector3 held = human.transform.position;

            play.session.Execute("wait 1");
            Assert.Equal(held, human.transform.position);

            human.effectSetter.MoveProhibitor(null, prohibitor, false);
            play.session.Execute("wait 1");
            // Once the prohibitor is lifted, the still-held mouse moves the human again: about 3 ×
            // cos 45° ≈ 2.1 units in x in one second, above the 1.5 checked.
            Assert.True(human.transform.position.x > held.x + 1.5f);
        }
    }

    [Fact]
    public void SpeedRateScalesTheStepAndZeroHoldsIt()
    {
        using (Play play = new Play())
        {
            Player human = StartMatch(play);
            Buff slow = ScriptableObject.CreateInstance<Buff>();
            slow.speedRate = -0.5f;
            // A speedRate of -0.5 halves the step, so 3 units a second becomes the 1.5 checked
            // below.
            human.effectSetter.SpeedRateChanged(null, slow, slow.speedRate, true);
            Vector3 start = human.transform.position;
            play.session.Execute("mouse 1400 980");
            play.session.Execute("wait 1");
            Assert.Equal(1.5f, Vector3.Distance(start, human.transform.position), 1);

            // Applying the same buff again adds a second -0.5 and brings the rate to zero; the 0.1
            // s wait comes before the stop position is read.
            human.effectSetter.SpeedRateChanged(null, slow, slow.speedRate, true);
            play.session.Execute("wait 0.1");
            Vector3 stopped = human.transform.position;
            play.session.Execute("wait 1");
            Assert.Equal(stopped, human.transform.position);
        }
    }

    [Fact]
    public void WithoutRotationTheHumanMovesAlongItsFacingNotTheMouse()
    {
        using (Play play = new Play())
        {
            Player human = StartMatch(play);
            BaseStat stiff = ScriptableObject.CreateInstance<BaseStat>();
            stiff.baseRotationSpeed = -30f;
            // With this change applied, the body stays at 0° although the mouse points at 45°.
            human.effectSetter.BaseRotationSpeedChanged(null, stiff, stiff.baseRotationSpeed, true);
            Vector3 start = human.transform.position;

            // Half a second, short of the arena's wall ahead.
            play.session.Execute("mouse 1400 980");
            play.session.Execute("wait 0.5");
            Assert.Equal(0f, human.body.eulerAngles.z);
            Assert.Equal(start.y, human.transform.position.y, 3);
            // The human moves along its 0° facing at 3 units a second: 0.5 s gives 1.5 in x and
            // nothing in y.
            Assert.Equal(1.5f, human.transform.position.x - start.x, 1);
        }
    }
}
