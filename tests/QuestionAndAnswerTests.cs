using System.Linq;
using EduUtils.GameUtil;
using EduUtils.Visual;
using Xunit;

public class QuestionAndAnswerTests
{
    /// <summary>The answer box showing the right (child 0) or a wrong answer of the current question.</summary>
    static string Answer(bool right)
    {
        uint q = Play.Get<ObjectSequence>("question").CurrentChildIndex;
        return Enumerable.Range(0, 3).Select(i => "answer_" + i)
            .First(p => (Play.Get<ObjectSequence>(p + "/" + p + "_" + q).CurrentChildIndex == 0) == right);
    }

    static uint[] PlayerScore()
    {
        return Play.Get<QuestionAndAnswer>("QuestionAndAnswer").playerScoreNumbers.Select(d => d.CurrentChildIndex).ToArray();
    }

    [Fact]
    public void ARightAnswerShows600AndAWrongOneGivesAliHisTurnThenThePlayerWins()
    {
        Play play = new Play("QuestionAndAnswer").Do("wait 1.1", "click redButton", "wait 0.3", "click " + Answer(true));
        // Two questions at 600 points reach 1200: four digits.
        Assert.Equal(new uint[] { 0, 6, 0, 0 }, PlayerScore());
        play.Do("wait 2.2", "click redButton", "wait 0.3").Do("click " + Answer(false), "wait 8");
        Assert.Equal(2, Play.Get<LifeHUD>("Hearts")._currentLifes);
        Assert.Equal(1, play.Count("ALI GOOD CLICK") + play.Count("ALI BAD CLICK"));
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void RunningOutOfTimeStopsClickingCostsAHeartAndMovesOnUntilNoneAreLeft()
    {
        Play play = new Play("QuestionAndAnswer");
        for (int round = 1; round <= 3; round++)
        {
            play.Do("wait 1.1", "click redButton", "wait 61");
            Assert.Equal(round, play.Count("RAN OUT OF TIME"));
            Assert.Equal(3 - round, Play.Get<LifeHUD>("Hearts")._currentLifes);
            // The next question takes no answer before the red button.
            play.Do("wait 1.1", "click " + Answer(true));
            Assert.Equal(0, play.Count("GOOD CLICK"));
        }
        Assert.Equal(1, play.Count("die(0)"));
    }

    [Fact]
    public void TheClockPausedWhenAliPressesStopsWhenHisAnswerIsRight()
    {
        // With these draws Ali presses first and is right, then presses first in the next question
        // and misses; the player's payback turn runs out once, on its own clock.
        Play play = new Play("QuestionAndAnswer");
        UnityEngine.Random.InitState(11);
        play.Do("wait 130");
        Assert.Equal(1, play.Count("ALI GOOD CLICK"));
        Assert.Equal(1, play.Count("ALI BAD CLICK"));
        Assert.Equal(1, play.Count("RAN OUT OF TIME"));
        Assert.Equal(2, Play.Get<LifeHUD>("Hearts")._currentLifes);
    }

    [Fact]
    public void AWrongAnswerInThePlayersTurnAfterAliMissedStopsTheClock()
    {
        Play play = new Play("QuestionAndAnswer");
        for (int i = 0; i < 130 && !play.Output.Contains("ALI BAD CLICK"); i++)
        {
            play.Do("wait 0.5");
        }
        Assert.Contains("ALI BAD CLICK", play.Output);
        play.Do("wait 1.1", "click " + Answer(false), "wait 60");
        Assert.Equal(0, play.Count("RAN OUT OF TIME"));
        Assert.Equal(2, Play.Get<LifeHUD>("Hearts")._currentLifes);
    }
}
