/*
 * Drives the PhotoBombAnimals scene. The named animal is read from the printed output, animals are
 * made to peek with enter commands, and photos are taken with photoButton. Until polls in
 * 0.1-second waits, up to 600 of them (60 seconds of game time), for a scene condition and then
 * asserts that it held. Peeking and Alone read each animal's current ObjectSequence child to
 * decide which animals can be photographed at that moment.
 */
using System;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class PhotoBombAnimalsTests
{
    static readonly string[] Animals = { "cat", "dog", "bird" };

    static string Named(Play play)
    {
        // Takes the last 'Good animal: ' line, so after a round the newest target is used. 13 is
        // the length of that prefix.
        return play.Output.Split('\n').Last(l => l.StartsWith("Good animal: ")).Substring(13).Trim();
    }

    static GameObject Shown(string animal)
    {
        return Play.Get<ObjectSequence>(animal).CurrentChild;
    }

    static bool Peeking(string animal)
    {
        // An animal counts only when its shown child is active in the hierarchy and its controller
        // reports that it can be photobombed.
        return Shown(animal).activeInHierarchy && Shown(animal).GetComponent<PhotoBombAnimalController>().canBePhotoBombed;
    }

    static bool Alone(string animal)
    {
        // True when the given animal peeks and every other animal does not.
        return Animals.All(a => Peeking(a) == (a == animal));
    }

    static void Until(Play play, Func<bool> condition)
    {
        // Stops as soon as the condition holds. The final assertion fails the test if 600 waits
        // pass without it.
        for (int i = 0; i < 600 && !condition(); i++)
        {
            play.Do("wait 0.1");
        }
        Assert.True(condition());
    }

    [Fact]
    public void PhotosOfEachNamedAnimalAloneOnScreenWin()
    {
        Play play = new Play("PhotoBombAnimals").Do("wait 0.1");
        for (int round = 0; round < 2; round++)
        {
            string named = Named(play);
            play.Do("enter " + named + "/" + Shown(named).name);
            // The winning photo needs the named animal alone and its sprite visible to a camera.
            Until(play, () => Alone(named) && Shown(named).GetComponent<SpriteRenderer>().isVisible);
            play.Do("click photoButton", "wait 0.5");
        }
        Assert.Equal(2, play.Count("sound good"));
        Assert.Equal(0, play.Count("sound bad"));
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void NoneTheWrongOneOrTheNamedOffScreenCostAHeartAndThreeLose()
    {
        Play play = new Play("PhotoBombAnimals").Do("wait 0.1");
        string named = Named(play);
        // Picks an active animal other than the named one, to be used for a wrong photo.
        string other = Animals.First(a => a != named && Shell.Find(a).activeSelf);
        // Three bad photos are taken in turn: one with no animal peeking, one with the wrong
        // animal alone, and one with the named animal alone but off screen. Each prints its own
        // reason and a bad sound, and the third loses.
        play.Do("click photoButton", "wait 0.5", "enter " + other + "/" + Shown(other).name);
        Until(play, () => Alone(other));
        play.Do("click photoButton", "wait 0.5");
        Until(play, () => Alone(named) && !Shown(named).GetComponent<SpriteRenderer>().isVisible);
        play.Do("click photoButton", "wait 0.5");
        Assert.Equal(1, play.Count("NO ANIMALS ACTIVE"));
        Assert.Equal(1, play.Count("BAD ANIMAL PHOTOBOMBED"));
        Assert.Equal(1, play.Count("ANIMAL NOT VISIBLE"));
        Assert.Equal(3, play.Count("sound bad"));
        Assert.Equal(1, play.Count("die(0)"));
    }

    [Fact]
    public void AnAnimalWithNoFreeHidingPlaceIsPassedOver()
    {
        Play play = new Play("PhotoBombAnimals");
        // With these draws cat or dog takes slot 0 first, and the bird, which hides only there, is drawn next.
        UnityEngine.Random.InitState(26);
        play.Do("wait 0.1");
        // Only two animals end up active, and their sorted spawn positions are slots 0 and 1, so
        // the third was passed over rather than placed on a taken slot.
        Assert.Equal(new[] { 0, 1 }, Animals.Where(a => Shell.Find(a).activeSelf).Select(a => Shown(a).GetComponent<PhotoBombAnimalController>().spawnPosition).OrderBy(s => s));
    }
}
