/*
 * Plays the Pipes scene by clicking pieces until their z angle reaches a target, first to solve
 * level 0 and then level 1. SolveFirstLevel is shared by both tests and returns once the second
 * level is showing. Results are read from the sound and die lines and from the last path message
 * printed.
 */
using System;
using Xunit;

public class PipesTests
{
    /// <summary>Clicks the piece until its angle, modulo period, is the target.</summary>
    static void Turn(Play play, string piece, int target, int period = 360)
    {
        // Tries at most four clicks. The angle is rounded and reduced modulo period, so with
        // period 180 an angle of 180 counts as 0.
        for (int i = 0; i < 4 && (int)Math.Round(Shell.Find(piece).transform.eulerAngles.z) % period != target; i++)
        {
            play.Do("click " + piece);
        }
        Assert.Equal(target, (int)Math.Round(Shell.Find(piece).transform.eulerAngles.z) % period);
    }

    static Play SolveFirstLevel()
    {
        Play play = new Play("Pipes").Do("wait 0.1");
        Turn(play, "pipe_0_0", 0, 180);
        Turn(play, "pipe_0_1", 0, 180);
        Assert.Equal(1, play.Count("sound good"));
        Assert.True(Shell.Find("level_0/grid/pipe_0_0/straight/light").activeSelf);
        // Waits out the move to the next level before returning.
        return play.Do("wait 3.2");
    }

    [Fact]
    public void JoiningPanelToBatteryInBothLevelsWins()
    {
        Play play = SolveFirstLevel();
        Assert.True(Shell.Find("level_1").activeSelf);
        Turn(play, "pipe_0_1", 0);
        Turn(play, "pipe_1_1", 180);
        Turn(play, "pipe_1_0", 90);
        Turn(play, "pipe_0_0", 270);
        Assert.Equal(2, play.Count("sound good"));
        play.Do("wait 3.2");
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void APathToTheBatteryPieceNotFacingTheBatteryIsNoWinAndTheClockLoses()
    {
        Play play = SolveFirstLevel();
        Turn(play, "pipe_0_0", 0);
        Turn(play, "pipe_0_1", 0);
        Turn(play, "pipe_1_1", 180);
        Turn(play, "pipe_1_0", 90);
        Assert.Equal(1, play.Count("sound good"));
        // Only the output after the last click is searched, so the message must come from the
        // final turn.
        Assert.Contains("Path terminates wrong:pipe_0_0", play.Output.Substring(play.Output.LastIndexOf("sound click")));
        play.Do("wait 20");
        Assert.Equal(1, play.Count("die(0)"));
    }
}
