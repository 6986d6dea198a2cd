/*
 * Drives the Contents scene with scripted steps and checks which chapters open or show gray
 * without ownership, the buy box, navigation output and eyes turning toward the pointer. ownsGame
 * is reset in finally because it is static and would leak into later tests.
 */
using EduUtils.Interface;
using UnityEngine;
using Xunit;

public class ContentsTests
{
    [Fact]
    public void OnlyTheFreeChapterAndTheIntroOpenWhileTheGameIsNotOwned()
    {
        Play play = new Play("Contents").Do("wait 0.1", "enter cap2");
        // Unowned, chapter 2 is tinted gray and chapter 1 white.
        Assert.Equal(Color.gray, Play.Get<UnityEngine.UI.Image>("cap2_image").color);
        Assert.Equal(Color.white, Play.Get<UnityEngine.UI.Image>("cap1_image").color);
        play.Do("click cap2");
        Assert.True(Shell.Find("buyBox").activeSelf);
        play.Do("click cap1", "wait 1.5");
        Assert.Equal(1, play.Count("navigation START CAPITOL (chapter index 0)"));
        play = new Play("Contents").Do("wait 0.1", "click intro", "wait 1.5");
        Assert.Equal(1, play.Count("navigation START MOVIE (movie intro.mp4)"));
    }

    [Fact]
    public void TheEyesFollowThePointer()
    {
        Play play = new Play("Contents").Do("enter cap2");
        float right = Shell.Find("eye_left").transform.eulerAngles.z;
        play.Do("enter hand");
        // Precision 1 means the angle must differ after rounding to one decimal; the two eyes must
        // match to three decimals.
        Assert.NotEqual(right, Shell.Find("eye_left").transform.eulerAngles.z, 1);
        Assert.Equal(Shell.Find("eye_left").transform.eulerAngles.z, Shell.Find("eye_right").transform.eulerAngles.z, 3);
    }

    [Fact]
    public void AnOwnedGameShowsEveryChapterInColour()
    {
        MainInterface.ownsGame = true;
        try
        {
            new Play("Contents").Do("wait 0.1");
            Assert.Equal(Color.white, Play.Get<UnityEngine.UI.Image>("cap2_image").color);
        }
        finally
        {
            MainInterface.ownsGame = false;
        }
    }
}
