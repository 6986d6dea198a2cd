/*
 * Checks small visual components in the Pieces scene: a three-digit ObjectSequenceNumberDisplay,
 * sprite sorting layers, and candy elements that shake, explode and leave the board. Digits
 * renders the display as text with one character per digit object and '_' for an inactive digit.
 * Hidden leading zeros therefore show up in the assertions.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class PiecesTests
{
    static string Digits()
    {
        // Reads hundreds, tens and units in that order, so 42 with a hidden hundreds digit gives
        // "_42".
        return string.Concat(new[] { "hundreds", "tens", "units" }.Select(n => Shell.Find(n).activeSelf ? Play.Get<ObjectSequence>(n).CurrentChildIndex.ToString() : "_"));
    }

    [Fact]
    public void TheNumberDisplayDrawsZeroAtStartHidesLeadingZerosAndRefusesWhatItCannotShow()
    {
        Play play = new Play("Pieces").Do("wait 0.1");
        Assert.Equal("__0", Digits());
        play.Do("call display ObjectSequenceNumberDisplay.setNumber 42");
        Assert.Equal("_42", Digits());
        // Neither -3 nor 1000 can be shown in three digits, and the display keeps 42.
        play.Do("call display ObjectSequenceNumberDisplay.setNumber -3", "call display ObjectSequenceNumberDisplay.setNumber 1000");
        Assert.Equal("_42", Digits());
        // Setting currentNumber directly, without setNumber, is picked up after a zero-length
        // wait, and 7 shows as "__7".
        Play.Get<ObjectSequenceNumberDisplay>("display").currentNumber = 7;
        play.Do("wait 0");
        Assert.Equal("__7", Digits());
    }

    [Fact]
    public void RendererLayerKeepsItsLayerAndAnEmptyNameLeavesTheRendererAlone()
    {
        new Play("Pieces").Do("wait 0");
        Assert.Equal("foreground", Play.Get<SpriteRenderer>("layered").sortingLayerName);
        // An empty layer name leaves the renderer on Unity's Default layer.
        Assert.Equal("Default", Play.Get<SpriteRenderer>("unlayered").sortingLayerName);
    }

    [Fact]
    public void DealtCandiesShakeRestExplodeAndOnlyHighTypesLeaveWhenBottomedOut()
    {
        Play play = new Play("Pieces").Do("wait 0");
        Assert.Equal(1, play.Count("dealt 6 candies: 3 4 5 6 4 5"));
        Vector3 rest = Shell.Find("candy_1").transform.position;
        play.Do("call candy_1 BrarilinCrushElement.Selected", "wait 0.3");
        // Selected moves the candy away from its rest position within 0.3 seconds, and UnSelected
        // puts it back exactly.
        Assert.NotEqual(rest, Shell.Find("candy_1").transform.position);
        play.Do("call candy_1 BrarilinCrushElement.UnSelected");
        Assert.Equal(rest, Shell.Find("candy_1").transform.position);
        play.Do("call candy_1 BrarilinCrushElement.Explode");
        // Explode turns on the explosion child and hides the candy's own sprite.
        Assert.True(Shell.Find("board/candy_1/explosion").activeSelf);
        Assert.False(Play.Get<SpriteRenderer>("candy_1").enabled);
        play.Do("call candy_0 BrarilinCrushElement.BottomedOut", "call candy_2 BrarilinCrushElement.BottomedOut", "wait 2.2");
        // Only one of the two BottomedOut calls returns false. That candy stays, while the other
        // is gone after 2.2 seconds and looking it up throws KeyNotFoundException.
        Assert.Equal(1, play.Count("BottomedOut returned False"));
        Assert.NotNull(Shell.Find("candy_0"));
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => Shell.Find("candy_2"));
    }
}
