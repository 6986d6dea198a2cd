/*
 * Plays RocketCoordinateGame by clicking number ports. Board picks the game board whose numbers
 * equal the ports' numbers in order, and that board's answers give the expected inputs. xUnit
 * builds a new instance for each test, so each test gets a freshly loaded scene.
 */
using System.Linq;
using Xunit;

public class RocketCoordinateGameTests
{
    readonly Play play = new Play("RocketCoordinateGame").Do("wait 0.1");
    readonly RocketCoordinateGame game = Play.Get<RocketCoordinateGame>("RocketCoordinateGame");

    CoordinateBoard Board
    {
        get { return game.boards.First(b => game.ports.Select(p => p.getNumber()).SequenceEqual(b.numbers)); }
    }

    /// <summary>Clicks the ports showing the digits of the number, then waits for the check.</summary>
    void Enter(string number, float wait = 3)
    {
        foreach (char c in number)
        {
            // c - '0' is the digit's value, and the first port showing that value is clicked.
            play.Do("click " + game.ports.First(p => p.getNumber() == c - '0').name);
        }
        play.Do("wait " + wait);
    }

    [Fact]
    public void RightAnswersWin()
    {
        Enter(Board.answers[0].ToString());
        Assert.DoesNotContain("die(1)", play.Output);
        Enter(Board.answers[1].ToString());
        Assert.Equal(2, play.Count("sound good"));
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void LeadingZeroAndUsedPortAreIgnored()
    {
        // A leading 0 is ignored, and the second click on the same port for "11" is ignored as
        // well. Only one click sound is logged and the display reads 1.
        Enter("0", 0);
        Enter("11", 0);
        Assert.Equal(1, play.Count("sound click"));
        Assert.Equal(1, game.dispalys[0].getNumber());
    }

    [Fact]
    public void AWrongAnswerCostsAHeartAndNoHeartsLeftLoses()
    {
        string first = Board.answers[0].ToString();
        // Rotates the digits left, so 25 becomes 52.
        string wrong = first.Substring(1) + first[0];
        Enter(wrong);
        Assert.Equal(1, play.Count("sound bad"));
        Assert.Equal(1, game.lifeHud._currentLifes);
        Enter(wrong);
        Assert.Equal(1, play.Count("die(0)"));
    }
}
