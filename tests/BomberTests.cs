using EduUtils.GameUtil;
using Xunit;

public class BomberTests
{
    // A bomb where the bomber stands kills him and the enemy; he comes back on pad 0,0.
    static readonly string[] FirstBomb = { "wait 0.1", "key Space", "wait 8" };
    // A bomb on pad 0,1, the bomber waiting it out on the opened pad 1,0.
    static readonly string[] SecondBomb = { "key RightArrow", "wait 1", "key Space", "key LeftArrow", "wait 1", "key DownArrow", "wait 3" };

    static BomberPad.PadType Type(int x, int y)
    {
        return Play.Get<BomberPad>("level_0(Clone)/row_" + x + "/pad_" + x + "_" + y).padType;
    }

    [Fact]
    public void BombsOpenTheWayToTheGoodPadsAndTheLastOneWins()
    {
        Play play = new Play("Bomber").Do(FirstBomb);
        Assert.Equal(1, play.Count("sound good"));
        Assert.Equal(1, play.Count("sound bad"));
        Assert.Equal(1, Play.Get<LifeHUD>("Hearts")._currentLifes);
        Assert.Equal("pad_0_0", Shell.Find("bomber(Clone)").transform.parent.name);
        // Flames reach their length, stop at gray pads and after a green one.
        Assert.Equal(BomberPad.PadType.Open, Type(1, 0));
        Assert.Equal(BomberPad.PadType.Green, Type(2, 0));
        Assert.Equal(BomberPad.PadType.Green, Type(0, 3));
        play.Do(SecondBomb);
        Assert.Equal(BomberPad.PadType.Green, Type(2, 1));
        Assert.Equal(BomberPad.PadType.Open, Type(0, 3));
        play.Do("key UpArrow", "wait 1", "key RightArrow", "wait 1", "key RightArrow", "wait 1",
            "key RightArrow", "wait 1", "key DownArrow", "wait 1.1");
        Assert.NotNull(Shell.Find("level_1(Clone)"));
        play.Do("key RightArrow", "wait 1");
        Assert.Equal(1, play.Count("die(1)"));
        Assert.Equal(1, play.Count("sound bad"));
    }

    [Fact]
    public void ABomberCaughtMidWalkLosesOneHeart()
    {
        Play play = new Play("Bomber").Do(FirstBomb).Do("key RightArrow", "wait 1", "key Space", "key LeftArrow", "wait 2.65", "key DownArrow", "wait 2");
        Assert.Equal(2, play.Count("sound bad"));
        Assert.Equal(1, play.Count("die(0)"));
    }
}
