/*
 * Plays FruitNinja, reading the good fruit type from the output and sending enter steps for
 * launched objects, and checks sounds, hearts, round changes, the final result and that timeScale
 * is back at 1. Next polls every 0.25 s of game time, for at most 40 tries, for a simulated
 * Rigidbody2D root of the wanted kind.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.GameUtil;
using UnityEngine;
using Xunit;

public class FruitNinjaTests
{
    static string Good(Play play)
    {
        // Takes the text after the 18-character prefix "good fruits type: " on the latest such
        // line, so a later round's type replaces the first.
        return play.Output.Split('\n').Last(l => l.StartsWith("good fruits type: ")).Substring(18).Trim();
    }

    /// <summary>Waits until a flying object of the named kind, or a fruit not of the good type, is out.</summary>
    static string Next(Play play, string good, string kind = null)
    {
        for (int i = 0; i < 40; i++)
        {
            // With a kind, matches the exact clone name, so kind bomb gives "bomb(Clone)"; without
            // one, any name not starting with the good type or "bomb". After 40 looks, about 10 s,
            // it returns null.
            string name = Player.Roots.Where(r => r.GetComponent<Rigidbody2D>() != null && r.GetComponent<Rigidbody2D>().simulated)
                .Select(r => r.name).FirstOrDefault(n => kind != null ? n == kind + "(Clone)" : !n.StartsWith(good) && !n.StartsWith("bomb"));
            if (name != null)
            {
                return name;
            }
            play.Do("wait 0.25");
        }
        return null;
    }

    [Fact]
    public void SlicesCostHeartsWithinARoundAndTheRoundsWin()
    {
        Play play = new Play("FruitNinja").Do("wait 1");
        string good = Good(play);
        LifeHUD hud = Play.Get<LifeHUD>("Hearts");
        play.Do("enter " + Next(play, good, good), "enter " + Next(play, good), "enter relisten", "click relisten");
        Assert.Equal(1, play.Count("sound good"));
        Assert.Equal(1, play.Count("sound bad"));
        Assert.Equal(2, play.Count("sound say_" + good));
        play.Do("enter " + Next(play, good, "bomb"), "enter relisten");
        Assert.Equal(1, play.Count("sound bomb"));
        // After one wrong fruit and one bomb the HUD shows 1 life; after the wait a new round must
        // have a different type and 3 lives.
        Assert.Equal(1, hud._currentLifes);
        play.Do("wait 4");
        Assert.NotEqual(good, Good(play));
        Assert.Equal(3, hud._currentLifes);
        Assert.All(hud.hearts, h => Assert.True(h.enabled));
        play.Do("wait 5");
        Assert.Equal(1, play.Count("die(1)"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void NoHeartsLeftLosesAndRestoresTime()
    {
        Play play = new Play("FruitNinja");
        // With these draws the first round launches a bomb and two wrong fruits of different names.
        Random.InitState(4);
        play.Do("wait 1");
        string good = Good(play);
        foreach (string kind in new[] { "bomb", null, null })
        {
            play.Do("enter " + Next(play, good, kind), "enter relisten");
        }
        Assert.Equal(1, play.Count("die(0)"));
        Assert.Equal(1f, Time.timeScale);
        play.Do("wait 20");
        Assert.DoesNotContain(Player.Roots, r => r.name.EndsWith("(Clone)"));
    }

    [Fact]
    public void EachRoundHasOneBombWave()
    {
        Play play = new Play("FruitNinja");
        Random.InitState(3);
        HashSet<GameObject> bombs = new HashSet<GameObject>();
        int bombWaves = 0;
        while (play.Count("die(1)") == 0)
        {
            play.Do("wait 0.25");
            // Waves come seconds apart, so new bombs seen in one look belong to one wave.
            if (Player.Roots.Count(r => r.name == "bomb(Clone)" && bombs.Add(r)) > 0)
            {
                bombWaves++;
            }
        }
        Assert.Equal(2, bombWaves);
    }
}
