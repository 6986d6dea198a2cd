using System.Linq;
using UnityEngine;
using EduUtils.GameUtil;
using Xunit;

public class SwapPuzzleTests
{
    static GridRep Shown()
    {
        return new[] { "gridA", "gridB" }.Select(Play.Get<GridRep>).First(g => g.gameObject.activeSelf);
    }

    /// <summary>Swaps a side picture of the shown grid with the stranger on its own place.</summary>
    static void Fix(Play play, GameObject picture)
    {
        Vector3 home = picture.GetComponent<PictureController>().originalPosition;
        GameObject stranger = new[] { "gridA", "gridB" }.SelectMany(Play.Get<GridRep>)
            .First(p => p != picture && p.transform.position == home);
        play.Do("click " + picture.name, "click " + stranger.name);
    }

    /// <summary>Fixes every picture of the shown grid, runs the commands given and sends.</summary>
    static void Solve(Play play, params string[] beforeSending)
    {
        foreach (GameObject picture in Shown().ToList())
        {
            Fix(play, picture);
        }
        play.Do(beforeSending).Do("click send", "wait 1.2");
    }

    [Fact]
    public void SolvingEveryGridWins()
    {
        Play play = new Play("SwapPuzzle").Do("wait 0.1");
        GridRep first = Shown();
        // A picture left selected when the grid is sent takes no part in the next round.
        Solve(play, "click " + first[0][0].name);
        Assert.Equal(1, play.Count("sound good"));
        Assert.NotSame(first, Shown());
        Solve(play);
        Assert.Equal(2, play.Count("sound good"));
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void AWrongSendWaitsForASwapAndTheLastHeartLoses()
    {
        Play play = new Play("SwapPuzzle").Do("wait 0.1", "click send", "wait 0.6", "click send", "wait 0.6");
        Assert.Equal(1, play.Count("sound bad"));
        Fix(play, Shown()[0][0]);
        play.Do("click send", "wait 0.6");
        Assert.Equal(2, play.Count("sound bad"));
        Assert.Equal(1, play.Count("die(0)"));
    }
}
