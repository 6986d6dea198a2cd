using System;
using System.Globalization;
using EduUtils.Visual;
using Xunit;

public class WallETests
{
    /// <summary>Walks the robot (10 units a second) to the object's x.</summary>
    static void WalkTo(Play play, string path)
    {
        float dx = Shell.Find(path).transform.position.x - Shell.Find("robot").transform.position.x;
        play.Do((dx > 0 ? "key RightArrow " : "key LeftArrow ") + Math.Abs(dx / 10).ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Picks up trash_i and drops it in the right bin; with mistakes, first clicks the wrong bin twice and
    /// the right bin from afar.
    /// </summary>
    static void Sort(Play play, int i, bool mistakes)
    {
        WalkTo(play, "trash_" + i);
        string kind = Play.Get<ObjectSequence>("carried").CurrentChild.name.Split('_')[1];
        if (mistakes)
        {
            string wrong = kind == "paper" ? "bin_glass" : "bin_paper";
            WalkTo(play, wrong);
            play.Do("click " + wrong, "click " + wrong, "click bin_" + kind);
        }
        WalkTo(play, "bin_" + kind);
        play.Do("click bin_" + kind, "wait 1.2");
    }

    [Fact]
    public void SortingBothPiecesWins()
    {
        Play play = new Play("WallE").Do("wait 0.5");
        Sort(play, 0, false);
        Sort(play, 1, false);
        Assert.Equal(2, play.Count("sound pickup"));
        Assert.Equal(2, play.Count("sound good"));
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void TheBombAndEachWrongBinCostAHeartOncePerPieceAndTheThirdHeartLoses()
    {
        Play play = new Play("WallE").Do("wait 0.5");
        WalkTo(play, "bomb");
        Assert.Equal(1, play.Count("sound explosion"));
        Sort(play, 0, true);
        Assert.Equal(1, play.Count("sound bad"));
        Assert.Equal(1, play.Count("sound good"));
        Sort(play, 1, true);
        Assert.Equal(2, play.Count("sound bad"));
        Assert.Equal(1, play.Count("die(0)"));
    }
}
