/*
 * Plays the FindTheTreasure scene by picking, among image_0 to image_3, the picture whose shown
 * child matches the requirement, and checks wins, heart loss and the sliding legend panel.
 */
using System.Linq;
using EduUtils.Visual;
using Xunit;

public class FindTheTreasureTests
{
    static string Right()
    {
        uint wanted = Play.Get<ObjectSequence>("requirement").CurrentChildIndex;
        return Enumerable.Range(0, 4).Select(i => "image_" + i).First(p => Play.Get<ObjectSequence>(p).CurrentChildIndex == wanted);
    }

    /// <summary>
    /// Both helpers read the requirement anew at each call, so they follow the current round; Wrong
    /// takes the first image that does not match.
    /// </summary>
    static string Wrong()
    {
        uint wanted = Play.Get<ObjectSequence>("requirement").CurrentChildIndex;
        return Enumerable.Range(0, 4).Select(i => "image_" + i).First(p => Play.Get<ObjectSequence>(p).CurrentChildIndex != wanted);
    }

    [Fact]
    public void FiveRightPicturesWin()
    {
        Play play = new Play("FindTheTreasure").Do("wait 0");
        for (int round = 0; round < 5; round++)
        {
            play.Do("click " + Right(), "wait 2.5");
        }
        Assert.Equal(5, play.Count("sound good"));
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void AWrongPictureCostsOneHeartOnceAndTheThirdLoses()
    {
        Play play = new Play("FindTheTreasure").Do("wait 0");
        for (int round = 0; round < 3; round++)
        {
            string wrong = Wrong();
            // A second click on the same wrong picture must not cost another heart, so bad sounds
            // equal the rounds played so far.
            play.Do("click " + wrong, "click " + wrong);
            Assert.Equal(round + 1, play.Count("sound bad"));
            play.Do("click " + Right(), "wait 2.5");
        }
        Assert.Equal(1, play.Count("die(0)"));
    }

    [Fact]
    public void TheLegendPanelSlidesOutAndBack()
    {
        Play play = new Play("FindTheTreasure").Do("wait 0", "click legendPanel", "wait 1");
        // Precision 3: y must equal -2 to three decimals after the first click and return to -4
        // after the second.
        Assert.Equal(-2, Shell.Find("legendPanel").transform.position.y, 3);
        play.Do("click legendPanel", "wait 1");
        Assert.Equal(-4, Shell.Find("legendPanel").transform.position.y, 3);
    }
}
