/*
 * Plays the FindTheCaveExit scene, choosing answers by comparing which child each ObjectSequence
 * shows, and checks hearts, sounds and the end-of-game output.
 */
using System.Linq;
using EduUtils.Visual;
using Xunit;

public class FindTheCaveExitTests
{
    /// <summary>
    /// Finds the answer whose shown child index matches the question's (right) or differs from it
    /// (wrong); First throws if no such answer exists.
    /// </summary>
    static string Answer(bool right)
    {
        uint wanted = Play.Get<ObjectSequence>("question").CurrentChildIndex;
        return new[] { "answer_0", "answer_1" }.First(p => (Play.Get<ObjectSequence>(p).CurrentChildIndex == wanted) == right);
    }

    [Fact]
    public void RightExitsWinAndAWrongOneCostsOneHeartOnce()
    {
        Play play = new Play("FindTheCaveExit").Do("wait 0.1", "click hud", "wait 1.6");
        string wrong = Answer(false);
        // Clicking the same wrong answer twice must yield only one bad sound before the right one
        // is clicked.
        play.Do("click " + wrong, "click " + wrong, "click " + Answer(true), "wait 3.5");
        Assert.Equal(1, play.Count("sound bad"));
        play.Do("click hudButton", "wait 1", "click hud", "wait 2", "click " + Answer(true), "wait 3");
        Assert.Equal(2, play.Count("sound good"));
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void TimeRunningOutOnTheLastHeartEndsTheGame()
    {
        Play play = new Play("FindTheCaveExit").Do("wait 0.1", "click hud", "wait 21.6");
        Assert.Equal(1, play.Count("RAN OUT OF TIME"));
        Assert.Equal(2, play.Output.Split('\n').Count(l => l.StartsWith("goodQuestionIndex")));
        play.Do("wait 21", "wait 30");
        Assert.Equal(2, play.Count("RAN OUT OF TIME"));
        Assert.Equal(1, play.Count("die(0)"));
        Assert.EndsWith("die(0)", play.Output.Trim());
    }
}
