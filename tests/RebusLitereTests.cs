/*
 * Plays RebusLitere by lighting word tiles and then clicking the picture that shows the word.
 * Tiles returns the five clicks for a word's run in the grid: three words run down a column, and
 * any other word runs along row y = 5. Picture finds which of the four picture slots currently
 * shows the word, going by the name of its nested child.
 */
using System.Linq;
using EduUtils.GameUtil;
using EduUtils.Visual;
using Xunit;

public class RebusLitereTests
{
    /// <summary>The tiles of each word laid in the scene's grid.</summary>
    static string[] Tiles(string word)
    {
        switch (word)
        {
            case "CARTE": return Enumerable.Range(0, 5).Select(y => "click tile_0_" + y).ToArray();
            case "TEAVA": return Enumerable.Range(0, 5).Select(y => "click tile_2_" + y).ToArray();
            case "PERNA": return Enumerable.Range(0, 5).Select(y => "click tile_4_" + y).ToArray();
            // Any other word, here LAMPA, lies across x 0..4 at y 5.
            default: return Enumerable.Range(0, 5).Select(x => "click tile_" + x + "_5").ToArray();
        }
    }

    /// <summary>The picture slot that drew the word.</summary>
    static string Picture(string word)
    {
        return Enumerable.Range(0, 4).Select(i => "picture_" + i)
            .First(p => Play.Get<ObjectSequence>(p).CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name == word + "_0");
    }

    [Fact]
    public void FourWordsSpelledAloneWinAndAStrayTileCostsAHeartOnce()
    {
        Play play = new Play("RebusLitere").Do("wait 0").Do(Tiles("CARTE")).Do("click tile_1_0");
        // A stray lit tile next to CARTE makes the picture click wrong. The second click costs
        // nothing more, so there is one bad sound and one heart lost in total.
        play.Do("click " + Picture("CARTE"), "click " + Picture("CARTE"));
        Assert.Equal(1, play.Count("sound bad"));
        Assert.Equal(1, Play.Get<LifeHUD>("Hearts")._currentLifes);
        // Clicking tile_1_0 again leaves CARTE alone, and the picture is then accepted.
        play.Do("click tile_1_0", "click " + Picture("CARTE"));
        foreach (string word in new[] { "TEAVA", "LAMPA", "PERNA" })
        {
            play.Do(Tiles(word)).Do("click " + Picture(word));
        }
        Assert.Equal(4, play.Count("GOOD CLICK"));
        play.Do("wait 1.5");
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void AWordIsReadAsTheWholeRunOfLitTiles()
    {
        // With tile_0_5 lit, the column's run is six tiles and book_0 keeps scale 1 to three
        // decimals. When the tile is unlit again, the five-tile run is read and the book shrinks.
        Play play = new Play("RebusLitere").Do("wait 0").Do(Tiles("CARTE")).Do("click tile_0_5", "wait 0.2");
        Assert.Equal(1, Shell.Find("book_0").transform.localScale.x, 3);
        play.Do("click tile_0_5", "wait 0.2");
        Assert.True(Shell.Find("book_0").transform.localScale.x < 0.95f);
    }
}
