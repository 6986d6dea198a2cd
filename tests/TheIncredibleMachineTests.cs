/*
 * Plays TheIncredibleMachine, where clicking target releases a ball and parts are dragged or
 * toggled to guide it. Level1 wins level 0 and waits until level 1 is showing, and the tests play
 * on from there. Shown checks which life-ball markers of level 1 are active. Results come from the
 * sound and die lines and from renderer and transform state.
 */
using UnityEngine;
using Xunit;

public class TheIncredibleMachineTests
{
    static Play Level1()
    {
        // Level 0's ball falls into its bucket; level 1 follows after the delay.
        return new Play("TheIncredibleMachine").Do("wait 0.1", "click target", "wait 2.1");
    }

    static bool Shown(string lifeBall)
    {
        // Looks the marker up under the instantiated level1(Clone) object.
        return Shell.Find("level1(Clone)/" + lifeBall).activeSelf;
    }

    [Fact]
    public void WinningBothLevelsWinsTheGame()
    {
        // The hand click leads to one lost ball: one bad sound, lifeBall_4 hidden, and the ball
        // back at (0, 2, 0).
        Play play = Level1().Do("click hand", "wait 2.2");
        Assert.Equal(1, play.Count("sound good"));
        Assert.Equal(1, play.Count("sound bad"));
        Assert.False(Shown("lifeBall_4"));
        Assert.True(Play.Get<Transform>("ball").position == new Vector3(0, 2, 0));
        play.Do("drag bucket 0 -2.5", "click target", "wait 2.5");
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void LostBallsStayLostOnReplayEveryFifthCostsAHeartAndTheLostGameTakesNoInput()
    {
        // After one lost ball and a replay, lifeBall_4 stays hidden while lifeBall_3 is still
        // shown.
        Play play = Level1().Do("click target", "wait 2.2", "click replay", "wait 0.1");
        Assert.False(Shown("lifeBall_4"));
        Assert.True(Shown("lifeBall_3"));
        for (int i = 0; i < 4; i++)
        {
            play.Do("click target", "wait 2.2");
        }
        // Five lost balls in all disable heart_1 and bring lifeBall_4 back.
        Assert.False(Play.Get<SpriteRenderer>("heart_1").enabled);
        Assert.True(Shown("lifeBall_4"));
        for (int i = 0; i < 5; i++)
        {
            play.Do("click target", "wait 2.2");
        }
        Assert.Equal(1, play.Count("die(0)"));
        // The game is over: input no longer reaches it, and a later die changes nothing.
        play.Do("drag bucket 0 -2.5", "click target", "wait 2.5", "call TheIncredibleMachine TheIncredibleMachineLevelManager.die 1");
        // After the loss, input is logged as not reaching the game, and a direct die(1) call
        // prints no die(1) line.
        Assert.Equal(1, play.Count("game over, lost (die(0)): click does not reach the game"));
        Assert.Equal(0, play.Count("die(1)"));
    }

    [Fact]
    public void TheMagnetHoldsTheBallUntilSwitchedOff()
    {
        Play play = Level1().Do("click magnetButton", "click target", "wait 2.5");
        Assert.Equal(0, play.Count("sound bad"));
        play.Do("click magnetButton", "wait 1.5");
        Assert.Equal(1, play.Count("sound bad"));
    }

    [Fact]
    public void APartIsHeldHigherAndMovesOnlyWhileClicksAreAllowed()
    {
        Play play = new Play("TheIncredibleMachine").Do("wait 0.1");
        SpriteRenderer plank = Play.Get<SpriteRenderer>("plank");
        // Pressing on the plank lifts it to sorting layer foreground4, and releasing the button
        // returns it to foreground1.
        Player.SetPointer(plank.transform.position);
        Player.SetButton(true);
        Player.Step();
        Assert.Equal("foreground4", plank.sortingLayerName);
        Player.SetButton(false);
        Player.Step();
        Assert.Equal("foreground1", plank.sortingLayerName);
        // Once the ball is released, a drag no longer moves the plank. After the Space key the
        // drag works, and the next run ends with a good sound and no bad one.
        play.Do("drag plank 0 0", "click target", "wait 1.5", "drag plank 4 0");
        Assert.True(plank.transform.position == Vector3.zero);
        play.Do("key Space", "drag plank 4 0", "click target", "wait 2");
        Assert.Equal(0, play.Count("sound bad"));
        Assert.Equal(1, play.Count("sound good"));
    }
}
