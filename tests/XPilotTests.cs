/*
 * Drives the XPilot scene by clicking direction buttons and the one button, then checks grid cell
 * colours and counts of logged events. Shown reads the sprite colour of a cell's current child in
 * the first level's grid.
 */
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class XPilotTests
{
    static Color Shown(string cell)
    {
        return Play.Get<ObjectSequence>("level_0(Clone)/grid/" + cell).CurrentChild.GetComponent<SpriteRenderer>().color;
    }

    [Fact]
    public void SafeMovesColourTheSeaAndTheFinishOfBothLevelsWins()
    {
        Play play = new Play("XPilot").Do("wait 0.1", "click one", "click right", "wait 0.5");
        // After one move right, cell_0_1 shows the level's used-cell colour while cell_1_0 stays
        // white.
        Assert.Equal(Play.Get<XPilot>("level_0(Clone)").usedCellColor, Shown("cell_0_1"));
        Assert.Equal(Color.white, Shown("cell_1_0"));
        play.Do("click down", "click one", "wait 2.5", "click down", "click one", "wait 0.5", "click right", "click one", "wait 0.5");
        // Eight button clicks in all give eight click sounds: two in the opening Do call and six
        // in the next.
        Assert.Equal(8, play.Count("sound click"));
        Assert.Equal(2, play.Count("sound good"));
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void CrossingLandLeavingTheGridAndUsingEverySlotEachCostAHeartAndThreeEndThePlay()
    {
        Play play = new Play("XPilot").Do("wait 0.1", "click down", "click one", "wait 0.5", "click right", "click one", "wait 2.5");
        play.Do("click left", "click one", "wait 3");
        play.Do("click down", "click one", "wait 0.5", "click up", "click one", "wait 3");
        play.Do("click right", "click one", "wait 0.5", "click down", "click one", "wait 3");
        Assert.Equal(1, play.Count("LAND HIT"));
        Assert.Equal(1, play.Count("sound bamf"));
        Assert.Equal(1, play.Count("BOMB OUT OF GRID"));
        Assert.Equal(1, play.Count("RAN OUT OF MOVES"));
        Assert.Equal(2, play.Count("sound bad"));
        Assert.Equal(1, play.Count("die(0)"));
        Assert.Equal(0, play.Count("FOUND FINISH"));
    }
}
