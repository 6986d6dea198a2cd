/*
 * Plays TileMahjong through the level manager's current level. A TilePair with tilePair set names
 * the partner tile, and clicking the two tiles one after the other matches them. Item reads a
 * tile's inner sequence index. Tiles whose items give the same value when divided by two are
 * treated here as belonging to one pair.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class TileMahjongTests
{
    static TileMahjong Level()
    {
        return Play.Get<TileMahjongLevelManager>("TileMahjongLevelManager").currentLevel;
    }

    static uint Item(GameObject tile)
    {
        return tile.GetComponent<ObjectSequence>().CurrentChild.GetComponent<ObjectSequence>().CurrentChildIndex;
    }

    [Fact]
    public void MatchingEveryPairCoverFirstWinsBothLevels()
    {
        Play play = new Play("TileMahjong").Do("wait 0.1");
        for (int level = 0; level < 2; level++)
        {
            // tiles1 comes before tiles0, so the covering tiles are matched first. The pairs are
            // read once at the start of each level.
            List<TilePair> pairs = Level().tiles1.Concat(Level().tiles0).Select(t => t.GetComponent<TilePair>()).Where(p => p.tilePair != null).ToList();
            foreach (TilePair pair in pairs)
            {
                play.Do("click " + pair.name, "click " + pair.tilePair.name);
            }
            play.Do("wait 1.1");
        }
        // Both levels together give six good sounds.
        Assert.Equal(6, play.Count("sound good"));
        Assert.Equal(0, play.Count("sound bad"));
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void ATileMatchesOnlyTheOtherItemOfItsPair()
    {
        Play play = new Play("TileMahjong").Do("wait 0.1");
        TilePair holder = Level().tiles0.Select(t => t.GetComponent<TilePair>()).First(p => p.tilePair != null && p.GetComponent<TileController>().clickable);
        TileController partner = holder.tilePair;
        // Looks for a clickable tile with the same symbol as partner but from another item pair.
        // With integer division, items 4 and 5 share 4/2 = 5/2 = 2, while item 6 gives 3.
        GameObject other = Level().tiles0.First(t => t.GetComponent<TileController>().clickable && t.GetComponent<TileController>().symbol == partner.symbol && Item(t) / 2 != Item(partner.gameObject) / 2);
        play.Do("click " + partner.name, "click " + other.name);
        Assert.Equal(1, play.Count("sound bad"));
        // After the refused tile gives a bad sound, partner clicked with its holder matches.
        play.Do("click " + partner.name, "click " + holder.name);
        Assert.Equal(1, play.Count("sound good"));
    }
}
