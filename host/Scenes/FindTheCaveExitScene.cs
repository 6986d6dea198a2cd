using UnityEngine;
using EduUtils.Visual;

/// <summary>
/// FindTheCaveExit: two hearts, the question (nine signs) on the hud, two exits whose answer
/// sequences hold the same nine signs, the spinning hud button, the clock arrow, Ali above the cave
/// and his walk target at each exit. Two rounds to win.
/// </summary>
public class FindTheCaveExitScene : SceneBuilder
{
    public override string Name { get { return "FindTheCaveExit"; } }

    public override void Build()
    {
        const int signs = 9;
        MakeCamera();
        FindTheCaveExit game = Make("FindTheCaveExit").AddComponent<FindTheCaveExit>();
        game.lifeHud = Hearts(2);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.clickFX = Clip("click");
        game.toAsk = 2;

        GameObject hud = Make("hud");
        Box(hud, 4, 3);
        game.hud = hud.transform;
        game.question = Sequence("question", hud.transform, signs);
        game.hudButton = Make("hudButton", null, 6, 4);
        Box(game.hudButton);
        game.clockArrow = Sprite("clockArrow", null, -6, 2).transform;

        game.answers = new ObjectSequence[2];
        game.aliMovePositions = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            float x = i == 0 ? 4 : -4;
            game.answers[i] = Sequence("answer_" + i, null, signs, x, 1);
            Box(game.answers[i].gameObject, 2, 1);
            game.aliMovePositions[i] = Make("exit_" + i, null, x, -2).transform;
        }
        game.ali = Sprite("ali", null, 0, 6).transform;
        game.aliArriveYCoord = -2;
        game.aliMoveScale = new Vector3(0.5f, 0.5f, 1);
    }
}
