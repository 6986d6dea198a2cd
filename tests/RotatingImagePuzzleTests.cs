/*
 * Plays RotatingImagePuzzle, where each piece of the current image is turned upright with
 * rotateLeft and placed in its slot. Image and Pieces read the scene's current image index and
 * that image's piece sequence. Slot builds the click for the slot matching the current piece plus
 * an offset.
 */
using System.Linq;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class RotatingImagePuzzleTests
{
    readonly Play play = new Play("RotatingImagePuzzle").Do("wait 0.1");

    int Image { get { return (int)Play.Get<ObjectSequence>("image").CurrentChildIndex; } }

    ObjectSequence Pieces { get { return Play.Get<ObjectSequence>("pieces_" + Image); } }

    string Slot(int offset)
    {
        // Offset 0 is the piece's own slot. Offset 1 is the next slot and wraps around, so piece 3
        // gives slot 0.
        return "click slot_" + Image + "_" + (Pieces.CurrentChildIndex + offset) % 4;
    }

    [Fact]
    public void TurningEachPieceUprightAndPlacingItWinsAndARepeatedImageStartsAfresh()
    {
        // Three rounds on two images: the third shows an image already done.
        Play.Get<RotatingImagePuzzle>("RotatingImagePuzzle").toAsk = 3;
        for (int i = 0; i < 3; i++)
        {
            Assert.True(Shell.Find("frame_" + Image).activeSelf);
            Assert.All(Enumerable.Range(0, 4), j => Assert.False(Play.Get<SpriteRenderer>("slot_" + Image + "_" + j).enabled));
            Assert.True(Pieces.CurrentChild.GetComponent<SpriteRenderer>().enabled);
            for (int j = 0; j < 4; j++)
            {
                // The angle is rounded to quarter turns and rotateLeft is clicked once per
                // quarter, so 270 degrees gives three clicks.
                int turns = (int)System.Math.Round(Pieces.CurrentChild.transform.eulerAngles.z / 90) % 4;
                for (int t = 0; t < turns; t++)
                {
                    play.Do("click rotateLeft");
                }
                play.Do(Slot(0));
            }
            play.Do("wait 1.2");
        }
        // Three rounds of four pieces give twelve good sounds.
        Assert.Equal(12, play.Count("sound good"));
        Assert.Equal(0, play.Count("sound bad"));
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void WrongSlotCostsOnceUntilTurnedAndATurnedPieceIsRefused()
    {
        string wrong = Slot(1);
        play.Do(wrong, wrong, Slot(0));
        // Two clicks on the wrong slot followed by the right slot leave one life and no good
        // sound.
        Assert.Equal(1, Play.Get<LifeHUD>("Hearts")._currentLifes);
        Assert.Equal(0, play.Count("sound good"));
        play.Do("click rotateLeft", wrong);
        Assert.Equal(1, play.Count("die(0)"));
    }

    [Fact]
    public void ReloadButtonStartsThePuzzleAfresh()
    {
        play.Do(Slot(1), "click reload", "wait 0.1");
        Assert.Equal(3, Play.Get<LifeHUD>("Hearts")._currentLifes);
        // Two imageIndex lines are printed, one from the start and one after the reload.
        Assert.Equal(2, play.Output.Split('\n').Count(l => l.StartsWith("imageIndex")));
    }
}
