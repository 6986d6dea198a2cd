/*
 * Plays the MakeDesert scene through Play. In each round a recipe card is clicked, a wrong form is
 * tried before the right one, and the card's items are placed on the desert. Wrong and PlaceItems
 * build their click commands from the card's own state, so the tests follow whatever recipe the
 * scene dealt. Results come from printed lines such as sound bad, DESERT READY and die(n).
 */
using System.Linq;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class MakeDesertTests
{
    static string Wrong(string form)
    {
        // Clicks the other of the two forms: forms/square when the form is round, and forms/round
        // for any other name.
        return "click forms/" + (form == "round" ? "square" : "round");
    }

    /// <summary>Clicks the chosen card's items in order, as the card shows them.</summary>
    static void PlaceItems(Play play, RecipeController card)
    {
        // recipeItems[0] is the form, which the caller has already clicked, so placement starts at
        // the second item.
        foreach (GameObject item in card.recipeItems.Skip(1))
        {
            ObjectSequence shown = item.GetComponent<ObjectSequence>();
            if (item.name == "star" || item.name == "planet")
            {
                // Stars and planets are clicked CurrentChildIndex + 2 times, so a sequence showing
                // child 1 takes three clicks.
                for (int i = 0; i < shown.CurrentChildIndex + 2; i++)
                {
                    play.Do("click rightShelf/" + item.name);
                }
            }
            else
            {
                // Items that have an ObjectSequence are taken from the left shelf of the desert
                // variant matching the card's sequence index. Items without one are taken from the
                // right shelf by name.
                play.Do(shown != null ? "click desert/desert_" + card.thisSequence.CurrentChildIndex + "/leftShelf/" + shown.CurrentChild.name : "click rightShelf/" + item.name);
            }
        }
    }

    [Fact]
    public void TwoDessertsAreMadeFromTheirCards()
    {
        Play play = new Play("MakeDesert");
        for (int round = 1; round <= 2; round++)
        {
            play.Do("wait 1.5", "click recipe(Clone)", "wait 0.6");
            RecipeController card = Play.Get<RecipeController>("recipe(Clone)");
            // The clicked card must have moved to the origin before its form is read.
            Assert.Equal(Vector3.zero, card.transform.position);
            string form = card.recipeItems[0].name;
            // Two wrong clicks add only one bad sound per round, so after each round the count
            // equals the round number.
            play.Do(Wrong(form), Wrong(form), "click forms/" + form, "wait 0.6");
            Assert.Equal(card.thisSequence.CurrentChildIndex, Play.Get<ObjectSequence>("desert").CurrentChildIndex);
            Assert.Equal(round, play.Count("sound bad"));
            PlaceItems(play, card);
            Assert.Equal(round, play.Count("DESERT READY"));
        }
        // After two rounds with wrong clicks in each, one life remains. The win line appears only
        // after a further wait.
        Assert.Equal(1, Play.Get<LifeHUD>("Hearts")._currentLifes);
        play.Do("wait 1.5");
        Assert.Equal(1, play.Count("die(1)"));
    }

    [Fact]
    public void CardsLeaveAndWrongItemsLose()
    {
        Play play = new Play("MakeDesert").Do("wait 7");
        // Seven seconds with no click leave three cards in the scene.
        Assert.Equal(3, Player.Roots.Count(r => r.name == "recipe(Clone)"));
        play.Do("click recipe(Clone)", "wait 0.6");
        string form = Play.Get<RecipeController>("recipe(Clone)").recipeItems[0].name;
        play.Do(Wrong(form), "click forms/" + form, "wait 0.6", "click rightShelf/cherry", "click rightShelf/cherry");
        // By this point two bad sounds are logged in all. The star click that follows prints
        // die(0).
        Assert.Equal(2, play.Count("sound bad"));
        play.Do("click rightShelf/star");
        Assert.Equal(1, play.Count("die(0)"));
    }
}
