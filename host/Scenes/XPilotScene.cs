using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

/// <summary>
/// XPilot: the manager with three hearts and its clips, and two level prefabs (level_0, level_1).
/// A level holds a 2x3 grid of cells cell_X_Y (row X downward, column Y; a sequence of land, sea and
/// finish, sea at index 1), the bomb in cell_0_0, the arrows up, right (multiplier 2), down and
/// left, the numbers one and two, two command slots and the bomb effect prefab.
/// level_0: S S S / S L F.   level_1: S L S / S S F.
/// </summary>
public class XPilotScene : SceneBuilder
{
    public override string Name { get { return "XPilot"; } }

    static readonly string[] Arrows = { "1_x_up", "2_x_right", "1_x_down", "1_x_left" };
    static readonly string[] Digits = { "1", "2" };

    public override void Build()
    {
        MakeCamera();
        Transform prefabs = Prefabs();
        XPilotLevelManager manager = Make("XPilot").AddComponent<XPilotLevelManager>();
        manager.lifeHud = Hearts(3);
        manager.clickFX = Clip("click");
        manager.goodFX = Clip("good");
        manager.badFX = Clip("bad");
        manager.bamfFX = Clip("bamf");
        ParticleSystemCleaner effect = Effect("bombEffect", prefabs);
        manager.levels = new[] { Level("level_0", prefabs, effect, "SSSSLF"), Level("level_1", prefabs, effect, "SLSSSF") };
    }

    static XPilot Level(string name, Transform prefabs, ParticleSystemCleaner effect, string cells)
    {
        XPilot level = Make(name, prefabs).AddComponent<XPilot>();
        level.bombEffectPrefab = effect;
        level.emptySequenceIndex = 1;
        level.finishSequenceIndex = 2;
        level.usedCellColor = new Color(0.5f, 0.8f, 1, 1);
        level.grid = Make("grid", level.transform, -3, 2).AddComponent<GridRep>();
        level.grid.rows = new MultiDimensionalGameObjectArray[2];
        for (int x = 0; x < 2; x++)
        {
            level.grid.rows[x] = new MultiDimensionalGameObjectArray(3);
            for (int y = 0; y < 3; y++)
            {
                ObjectSequence cell = Sequence("cell_" + x + "_" + y, level.grid.transform, 3, y, -x);
                cell.setCurrentChildIndex("LSF".IndexOf(cells[3 * x + y]));
                Box(cell.gameObject);
                level.grid.rows[x][y] = cell.gameObject;
            }
        }
        level.bomb = Sprite("bomb", level.grid[0][0].transform).transform;
        level.bomb.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        Box(level.bomb.gameObject, 0.5f, 0.5f, true);

        string[] directions = { "up", "right", "down", "left" };
        level.arrowsToClick = new ObjectSequence[directions.Length];
        for (int i = 0; i < directions.Length; i++)
        {
            level.arrowsToClick[i] = Choice(directions[i], level.transform, Arrows, i, i, -2);
        }
        level.numbersToClick = new[] { Choice("one", level.transform, Digits, 0, 0, -3.5f), Choice("two", level.transform, Digits, 1, 1, -3.5f) };
        level.commandArrows = new ObjectSequence[2];
        level.commandNumbers = new ObjectSequence[2];
        for (int i = 0; i < 2; i++)
        {
            level.commandArrows[i] = Choice("slotArrow_" + i, level.transform, Arrows, 0, 3 + i, 4);
            level.commandNumbers[i] = Choice("slotNumber_" + i, level.transform, Digits, 0, 3 + i, 3);
            level.commandArrows[i].gameObject.SetActive(false);
            level.commandNumbers[i].gameObject.SetActive(false);
        }
        return level;
    }

    /// <summary>A sequence of blank sprites with the given names, showing one; a collider if it is clicked.</summary>
    static ObjectSequence Choice(string name, Transform parent, string[] children, int shown, float x, float y)
    {
        GameObject go = Make(name, parent, x, y);
        foreach (string child in children)
        {
            Sprite(child, go.transform);
        }
        ObjectSequence sequence = go.AddComponent<ObjectSequence>();
        sequence.setCurrentChildIndex(shown);
        if (y < 0)
        {
            Box(go);
        }
        return sequence;
    }
}
