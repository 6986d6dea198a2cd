/*
 * Drives the WhackAVolcano scene with Play command strings and checks the outcome by counting
 * logged sounds and die calls. Erupting scans the three volcanoes, and the first test waits on it
 * before each photo click.
 */
using System.Linq;
using Xunit;

public class WhackAVolcanoTests
{
    static string Erupting()
    {
        // Yields the lowest-numbered volcano that is exploding and not yet clicked, or null if
        // none is.
        return Enumerable.Range(0, 3).Select(i => "volcano_" + i).FirstOrDefault(p => Play.Get<VolcanoMole>(p).isExploding && !Play.Get<VolcanoMole>(p).explosionClicked);
    }

    [Fact]
    public void ACalmClickCostsAHeartAndPhotosOfEruptionsRevealEveryPictureAndWin()
    {
        Play play = new Play("WhackAVolcano").Do("wait 0.1", "click volcano_0");
        Assert.Equal(1, play.Count("sound bad"));
        for (int picture = 0; picture < 2; picture++)
        {
            // Polls in 0.1 steps, at most 100 times, so it stops after about ten seconds of
            // waiting.
            for (int i = 0; i < 100 && Erupting() == null; i++)
            {
                play.Do("wait 0.1");
            }
            play.Do("click " + Erupting(), "wait 1");
            Assert.False(Play.Get<_2dxFX_GrayScale>("picture_" + picture).enabled);
        }
        Assert.Equal(2, play.Count("sound photo"));
        Assert.Equal(1, play.Count("sound bad"));
        Assert.Equal(0, Play.Get<UnityStandardAssets.ImageEffects.ScreenOverlay>("Main Camera").intensity);
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void ThreeMissedEruptionsLoseOnceAndNothingCostsAfterwards()
    {
        Play play = new Play("WhackAVolcano").Do("wait 60");
        Assert.Equal(3, play.Count("sound bad"));
        Assert.Equal(1, play.Count("die(0)"));
    }
}
