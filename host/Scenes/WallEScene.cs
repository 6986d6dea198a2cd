using UnityEngine;
using UnityStandardAssets._2D;
using EduUtils.Visual;

/// <summary>
/// WallE: three hearts, one level. On the ground from x -10 to 30 stand the bomb (x -4), the robot
/// (x 0), trash_0 (x 3), trash_1 (x 6), bin_paper (x 10) and bin_glass (x 14), each bin in its
/// zone; what the robot carries shows above its head. The camera follows the robot between x 0
/// and 10, y 0 and 2.
/// </summary>
public class WallEScene : SceneBuilder
{
    public override string Name { get { return "WallE"; } }

    static readonly string[] Kinds = { "paper", "glass" };

    public override void Build()
    {
        Transform prefabs = Prefabs();
        Box(Make("ground", null, 10, -1.5f), 40, 1);
        GameObject robot = Make("robot", null, 0, -0.5f);
        Box(robot);
        robot.AddComponent<Rigidbody2D>();
        robot.AddComponent<PlatformerCharacter2D>();
        robot.AddComponent<Platformer2DUserControl>();
        CameraController follow = MakeCamera().gameObject.AddComponent<CameraController>();
        follow.gameObject.name = "camera";
        follow.player = robot.transform;
        follow.maxX = 10;
        follow.maxY = 2;

        WallELevelManager manager = Make("SCRIPT").AddComponent<WallELevelManager>();
        manager.lifeHUD = Hearts(3);
        manager.pickUpFX = Clip("pickup");
        manager.goodFX = Clip("good");
        manager.badFX = Clip("bad");
        manager.bombFX = Clip("explosion");

        WallE level = Make("level_0", prefabs).AddComponent<WallE>();
        manager.levels = new[] { level };
        level.goodEffectPrefab = Effect("goodEffect", prefabs);
        level.trashObjects = new ObjectSequence[2];
        for (int i = 0; i < 2; i++)
        {
            level.trashObjects[i] = Variants("trash_" + i, level.transform, 3 + 3 * i, -0.5f);
            Box(level.trashObjects[i].gameObject, 1, 1, true);
        }
        level.trashCans = new GameObject[Kinds.Length];
        level.trashCanCovers = new ObjectSequence[Kinds.Length];
        for (int i = 0; i < Kinds.Length; i++)
        {
            level.trashCans[i] = Make("bin_" + Kinds[i], level.transform, 10 + 4 * i, 0);
            Box(level.trashCans[i], 1.5f, 1.5f, true);
            level.trashCanCovers[i] = Sequence("cover_" + Kinds[i], level.trashCans[i].transform, 2, 0, 1);
            GameObject zone = Make("zone_" + Kinds[i], level.transform, 10 + 4 * i, 0);
            Box(zone, 3, 3, true);
            CanCoverController cover = zone.AddComponent<CanCoverController>();
            cover.cover = level.trashCanCovers[i];
            cover.robot = robot.transform;
        }
        level.wallECarryingTrash = Variants("carried", robot.transform, 0, 1);
        level.wallECarryingTrash.gameObject.SetActive(false);

        GameObject bomb = Make("bomb", level.transform, -4, -0.5f);
        Box(bomb, 1, 1, true);
        bomb.AddComponent<BombWallEController>().bombEffectPrefab = Effect("bombEffect", prefabs);
    }

    /// <summary>A sequence whose children are name_paper and name_glass; the first shows.</summary>
    static ObjectSequence Variants(string name, Transform parent, float x, float y)
    {
        GameObject go = Make(name, parent, x, y);
        foreach (string kind in Kinds)
        {
            Sprite(name + "_" + kind, go.transform).gameObject.SetActive(kind == Kinds[0]);
        }
        return go.AddComponent<ObjectSequence>();
    }
}
