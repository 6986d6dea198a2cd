using UnityEngine;
using EduUtils.Visual;

/// <summary>
/// TheIncredibleMachine: the manager with two hearts, the replay button and two level prefabs. Each
/// level: ball, its click target, the hand beside it, the bucket (its floor and the bottom trigger),
/// the bottom wall, five life-ball markers and one draggable part on layer foreground1. Level 0's
/// ball falls into the bucket (the part, a plank, can be dragged under it); level 1's falls onto the
/// wall: its part is the bucket, to be dragged under the ball, and its magnet zone lies in the way.
/// </summary>
public class TheIncredibleMachineScene : SceneBuilder
{
    public override string Name { get { return "TheIncredibleMachine"; } }

    public override void Build()
    {
        MakeCamera();
        Transform prefabs = Prefabs();
        TheIncredibleMachineLevelManager manager = Make("TheIncredibleMachine").AddComponent<TheIncredibleMachineLevelManager>();
        manager.lifeHud = Hearts(2);
        manager.clickFX = Clip("click");
        manager.goodFX = Clip("good");
        manager.badFX = Clip("bad");
        manager.replayButton = Make("replay", null, 6, 4);
        Box(manager.replayButton);
        manager.levels = new[] { Level("level0", prefabs, false), Level("level1", prefabs, true) };
    }

    static TheIncredibleMachine Level(string name, Transform prefabs, bool magnet)
    {
        TheIncredibleMachine level = Make(name, prefabs).AddComponent<TheIncredibleMachine>();
        Transform t = level.transform;
        GameObject ball = Sprite("ball", t, 0, 2).gameObject;
        Box(ball, 0.5f, 0.5f);
        level.ballRigidBody2D = ball.AddComponent<Rigidbody2D>();
        level.ballRigidBody2D.simulated = false;
        level.ballClickableEmptyObject = Make("target", t, 0, 2);
        Box(level.ballClickableEmptyObject, 0.6f, 0.6f, true);

        GameObject hand = Sprite("hand", t, -0.6f, 2).gameObject;
        Box(hand, 0.5f, 0.5f);
        level.handRigidbody2D = hand.AddComponent<Rigidbody2D>();
        level.handRigidbody2D.gravityScale = 0;
        level.handController = hand.AddComponent<HandController>();
        level.handController.mainScript = level;
        level.handController.thisRigidbody2D = level.handRigidbody2D;
        level.handController.pushForce = 300;

        // The bucket: a solid floor with the bottom trigger just above it.
        SpriteRenderer bucket = Sprite("bucket", t, magnet ? 4 : 0, -2.5f);
        Box(bucket.gameObject, 1.5f, 0.2f);
        level.bucketBottom = Make("bucketBottom", bucket.transform, 0, 0.3f);
        Box(level.bucketBottom, 1, 0.3f, true);
        level.bottomWall = Make("bottomWall", t, 0, -4);
        Box(level.bottomWall, 16, 0.5f);
        level.remainingBalls = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            level.remainingBalls[i] = Sprite("lifeBall_" + i, t, 2 + 0.5f * i, 4).gameObject;
        }

        SpriteRenderer part = magnet ? bucket : Sprite("plank", t, 4, 0);
        if (!magnet)
        {
            Box(part.gameObject, 1.5f, 0.3f);
        }
        part.sortingLayerName = "foreground1";
        part.gameObject.AddComponent<ElementController>().mainScript = level;

        if (magnet)
        {
            MagnetController m = Make("magnet", t, -4, 0).AddComponent<MagnetController>();
            m.button = Sequence("magnetButton", m.transform, 2, 0, 2);
            Box(m.button.gameObject);
            m.lights = new[] { Sprite("light_0", m.transform, -0.5f, 3).gameObject, Sprite("light_1", m.transform, 0.5f, 3).gameObject };
            m.lights[0].SetActive(false);
            m.lights[1].SetActive(false);
            m.effectZone = Make("magnetZone", t, 0, 0);
            Box(m.effectZone, 1, 1, true);
            m.effectZone.SetActive(false);
        }
        return level;
    }
}
