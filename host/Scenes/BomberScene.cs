/*
 * Builds the Bomber scene: a camera, an inactive prefab holder, the manager with its hearts and
 * clips, one bomb prefab, a bomber and an enemy prefab, and two level grids made from string maps.
 * The bomb prefab is wired into the bomber, and both character prefabs are shared by every level
 * through each pad's spawnHere. Level turns each map string into one grid row, placing its pads
 * with the map column as x and the negated row index as y.
 */
using UnityEngine;

/// <summary>
/// Bomber: the manager on SCRIPT with two hearts, its four clips and two level prefabs. A level is a
/// PadGrid of rows of pads pad_X_Y (map letters: o open, g green, x gray, S the bomber's spawn,
/// E an enemy's, * a good pad). The bomb reaches two pads each way.
/// </summary>
public class BomberScene : SceneBuilder
{
    public override string Name { get { return "Bomber"; } }

    public override void Build()
    {
        // The camera centres on level_0: its map is four letters wide (x 0 to 3, centre 1.5) and
        // three rows deep (y 0, -1, -2, centre -1).
        MakeCamera(1.5f, -1);
        Transform prefabs = Prefabs();
        BomberGameManager game = Make("SCRIPT").AddComponent<BomberGameManager>();
        game.lifeHUD = Hearts(2);
        game.putBombFX = Clip("putBomb");
        game.explodeFX = Clip("explode");
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");

        // Made under the inactive prefab holder, like the characters and levels, so none of their
        // scripts run here.
        BomberBomb bomb = Make("bomb", prefabs).AddComponent<BomberBomb>();
        bomb.length = 2;
        bomb.flameUp = Flame("flameUp", bomb.transform);
        bomb.flameDown = Flame("flameDown", bomb.transform);
        bomb.flameLeft = Flame("flameLeft", bomb.transform);
        bomb.flameRight = Flame("flameRight", bomb.transform);
        bomb.explosionEmitter = Flame("explosion", bomb.transform);
        bomb.bombSprite = Sprite("bombSprite", bomb.transform).gameObject;
        HumanBomber bomber = Character<HumanBomber>("bomber", prefabs);
        bomber.bombPrefab = bomb;
        BomberEnemy enemy = Character<BomberEnemy>("enemy", prefabs);

        game.levels = new PadGrid[]
        {
            Level("level_0", prefabs, bomber, enemy, "SoEg", "gxx*", "ggxx"),
            Level("level_1", prefabs, bomber, enemy, "S*", "xx", "Eo")
        };
    }

    /// <summary>
    /// A flame starts inactive under the bomb, so it shows only when something turns it on.
    /// </summary>
    static ParticleSystem Flame(string name, Transform bomb)
    {
        GameObject go = Make(name, bomb);
        go.SetActive(false);
        return go.AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// Gives a character one Animator per facing plus a dead sprite that starts hidden; T must be a
    /// BomberCharacter so these fields exist.
    /// </summary>
    static T Character<T>(string name, Transform prefabs) where T : BomberCharacter
    {
        T character = Make(name, prefabs).AddComponent<T>();
        character.frontState = Make("front", character.transform).AddComponent<Animator>();
        character.backState = Make("back", character.transform).AddComponent<Animator>();
        character.leftState = Make("left", character.transform).AddComponent<Animator>();
        character.rightState = Make("right", character.transform).AddComponent<Animator>();
        character.dead = Sprite("dead", character.transform).gameObject;
        character.dead.SetActive(false);
        return character;
    }

    /// <summary>
    /// Each map string is one row; rows may differ in length, since each row array is sized by its
    /// own string.
    /// </summary>
    static PadGrid Level(string name, Transform prefabs, HumanBomber bomber, BomberEnemy enemy, params string[] map)
    {
        PadGrid grid = Make(name, prefabs).AddComponent<PadGrid>();
        grid.rows = new MDPadArray[map.Length];
        System.Collections.Generic.List<BomberPad> good = new System.Collections.Generic.List<BomberPad>();
        for (int x = 0; x < map.Length; x++)
        {
            GameObject row = Make("row_" + x, grid.transform);
            grid.rows[x] = new MDPadArray(map[x].Length);
            for (int y = 0; y < map[x].Length; y++)
            {
                char c = map[x][y];
                // Trace for "SoEg" at row 0: 'S' gives pad_0_0 at (0, 0) with the bomber to spawn,
                // and 'E' gives pad_0_2 at (2, 0) with the enemy.
                BomberPad pad = Make("pad_" + x + "_" + y, row.transform, y, -x).AddComponent<BomberPad>();
                pad.padSprite = Sequence("sprite", pad.transform, 3);
                // Any letter other than g or x, including S, E and *, makes an open pad.
                pad.padType = c == 'g' ? BomberPad.PadType.Green : c == 'x' ? BomberPad.PadType.Gray : BomberPad.PadType.Open;
                pad.spawnHere = c == 'S' ? bomber : c == 'E' ? enemy : null;
                if (c == '*')
                {
                    good.Add(pad);
                }
                // The grid is indexed [row][column], while the pad's x position is the column.
                grid.rows[x][y] = pad;
            }
        }
        grid.goodPads = good.ToArray();
        return grid;
    }
}
