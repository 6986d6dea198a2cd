/*
 * Exercises EduUtils library pieces one at a time in an empty scene: the randomizer and its rules,
 * the life HUD, grid neighbour lookups, pointer and keyboard event dispatch, and the
 * particle-finished event. Each test builds its own GameObjects. Input is driven by setting
 * pointer, button or key state on Player and then calling Player.Step. The assertions read what
 * the subscribed handlers recorded.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.GameUtil.RandomizerRules;
using UnityEngine;
using Xunit;

/// <summary>The EduUtils rules the games rest on, in an empty scene.</summary>
public class LibraryRulesTests
{
    /// <summary>
    /// xUnit builds the class anew for each Fact, so every test starts by loading the registered
    /// empty scene, whose setup callback adds nothing.
    /// </summary>
    public LibraryRulesTests()
    {
        Player.RegisterScene("empty", () => { });
        Player.LoadScene("empty");
    }

    [Fact]
    public void TheDefaultRuleDrawsEachValueOfTheInclusiveRangeOnceThenRefills()
    {
        // The range 1..3 includes both ends, so three draws sorted give 1, 2, 3, and the rule then
        // has nothing left. A fourth draw refills the pool and takes one value, which leaves
        // getNumbersLeft at 2.
        Randomizer rnd = new Randomizer(1, 3);
        List<int> drawn = new List<int> { rnd.getRandom(), rnd.getRandom(), rnd.getRandom() };
        Assert.Equal(new[] { 1, 2, 3 }, drawn.OrderBy(v => v));
        Assert.False(rnd.randomRule.hasNumbersLeft());
        Assert.InRange(rnd.getRandom(), 1, 3);
        Assert.Equal(2, rnd.randomRule.getNumbersLeft());
    }

    [Fact]
    public void SemiRandomOnlyNeverRepeatsTheLastValue()
    {
        // With only the values 0 and 1, a rule that forbids repeating the previous draw can only
        // alternate. Six draws give five adjacent pairs to check.
        Randomizer rnd = Randomizer.CreateRandomizer<SemiRandom>(0, 1);
        int[] drawn = Enumerable.Range(0, 6).Select(i => rnd.getRandom()).ToArray();
        for (int i = 1; i < drawn.Length; i++)
        {
            Assert.NotEqual(drawn[i - 1], drawn[i]);
        }
    }

    [Fact]
    public void LifeHudNeverGoesBelowZero()
    {
        // Two hearts give two lives. The first decrease returns 1 and the second returns 0. A
        // third decrease stays at 0 instead of going negative, and the first heart's renderer ends
        // up disabled.
        LifeHUD hud = new GameObject("hud").AddComponent<LifeHUD>();
        hud.hearts = new[] { new GameObject("h0").AddComponent<SpriteRenderer>(), new GameObject("h1").AddComponent<SpriteRenderer>() };
        Assert.Equal(new[] { 1, 0, 0 }, new[] { hud.decreaseLifes(), hud.decreaseLifes(), hud.decreaseLifes() });
        Assert.False(hud.hearts[0].enabled);
    }

    [Fact]
    public void GridNeighboursStopAtTheEdges()
    {
        // The grid is built by hand with 2 rows indexed by x and 3 cells per row indexed by y, and
        // grid[x][y] reads the same cell back.
        GridRep grid = new GameObject("grid").AddComponent<GridRep>();
        grid.rows = new MultiDimensionalGameObjectArray[2];
        for (int x = 0; x < 2; x++)
        {
            grid.rows[x] = new MultiDimensionalGameObjectArray(3);
            for (int y = 0; y < 3; y++)
            {
                grid.rows[x][y] = new GameObject("cell_" + x + "_" + y);
            }
        }
        // The corner (0,0) has nothing above it or to its left. Below steps to the next x
        // (grid[1][0]) and right steps to the next y (grid[0][1]).
        GameObject corner = grid[0][0];
        Assert.Null(grid.getAbove(corner));
        Assert.Null(grid.getToLeft(corner));
        Assert.Same(grid[1][0], grid.getBelow(corner));
        Assert.Same(grid[0][1], grid.getToRight(corner));
        // An object that is not in the grid gives null rather than an error.
        Assert.Null(grid.getAbove(new GameObject("stray")));
        // Cell (0,0) has 2 orthogonal neighbours, and adding diagonals brings in (1,1) for 3. Cell
        // (1,1) with diagonals has (0,0), (0,1), (0,2), (1,0) and (1,2), which makes 5.
        Assert.Equal(2, grid.getNeighbors(new GridPoint(0, 0), false).Length);
        Assert.Equal(3, grid.getNeighbors(new GridPoint(0, 0), true).Length);
        Assert.Equal(5, grid.getNeighbors(new GridPoint(1, 1), true).Length);
    }

    [Fact]
    public void ThePointerDispatchesDownUpClickAndEnterExit()
    {
        GameObject cam = new GameObject("cam");
        cam.AddComponent<Camera>();
        List<string> seen = new List<string>();
        Target("a", 0, seen);
        Target("b", 3, seen);
        // Switches on move-event capture on the shared processor instance before any step; the
        // expected sequences include ENTER and EXIT entries.
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        Player.SetPointer(new Vector3(0, 0, 0));
        Player.Step();
        Player.SetButton(true);
        Player.Step();
        Player.SetButton(false);
        Player.Step();
        // A press and release over the same target give DOWN, UP and CLICK, preceded by ENTER when
        // the pointer first arrives.
        Assert.Equal(new[] { "a ENTER", "a DOWN", "a UP", "a CLICK" }, seen);
        seen.Clear();
        Player.SetButton(true);
        Player.Step();
        // The button is pressed over a, then the pointer moves to b and the button is released
        // within one step. This gives EXIT from a, ENTER on b and an UP on b, and no CLICK because
        // press and release hit different targets.
        Player.SetPointer(new Vector3(3, 0, 0));
        Player.SetButton(false);
        Player.Step();
        Assert.Equal(new[] { "a DOWN", "a EXIT", "b ENTER", "b UP" }, seen);
    }

    /// <summary>
    /// Places a target with a 2D box collider at the given x and logs each MouseEvent it raises as
    /// the target name plus the event type.
    /// </summary>
    static GameObject Target(string name, float x, List<string> seen)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<BoxCollider2D>();
        go.GetOrAddComponent<MouseEventSystem>().MouseEvent += (target, type) => seen.Add(target.name + " " + type);
        return go;
    }

    [Fact]
    public void AMappedKeyReportsAsTheKeyItStandsFor()
    {
        // The keyboard system is a shared instance, so it is reset first; otherwise keys, maps or
        // handlers from an earlier test could change the log.
        KeyboardEventSystem.reset();
        KeyboardEventSystem keys = KeyboardEventSystem.getInstance();
        keys.addKey(new[] { KeyCode.Space });
        // P is mapped onto Space, so holding P is reported as Space both by isPressed and in the
        // DOWN and UP events.
        keys.addMap(KeyCode.P, KeyCode.Space);
        List<string> seen = new List<string>();
        keys.KeyBoardEvent += (type, key) => seen.Add(type + " " + key);
        Player.SetKey(KeyCode.P, true);
        Player.Step();
        Assert.True(keys.isPressed(KeyCode.Space));
        Player.SetKey(KeyCode.P, false);
        Player.Step();
        Assert.Equal(new[] { "DOWN Space", "UP Space" }, seen);
    }

    [Fact]
    public void AParticleEventIsRaisedOnceWhenItsSystemStops()
    {
        GameObject go = new GameObject("effect");
        go.AddComponent<ParticleSystem>();
        ParticleSystemEvent done = go.AddComponent<ParticleSystemEvent>();
        int raised = 0;
        done.ParticleSystemDone += target => raised++;
        // Player.Run(3) advances three steps, and the count must be exactly one across them, not
        // one per step after the system stops.
        Player.Run(3);
        Assert.Equal(1, raised);
    }
}
