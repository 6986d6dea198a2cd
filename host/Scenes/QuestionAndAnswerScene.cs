using UnityEngine;
using EduUtils.Visual;

/// <summary>
/// QuestionAndAnswer: three hearts, two questions asked, Ali's head (three faces) and hand, the
/// question sequence and three answer boxes sliding in from off-screen (each box a sequence of
/// per-question sequences of three answers, the right one at child 0), the red button, two score
/// displays with a digit for each of the highest score's, two light bulbs and the clock's arrow.
/// </summary>
public class QuestionAndAnswerScene : SceneBuilder
{
    public override string Name { get { return "QuestionAndAnswer"; } }

    public override void Build()
    {
        const int questions = 2;
        MakeCamera();
        Transform prefabs = Prefabs();
        QuestionAndAnswer game = Make("QuestionAndAnswer").AddComponent<QuestionAndAnswer>();
        game.lifeHud = Hearts(3);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.clickFX = Clip("click");
        game.goodEffectPrefab = Effect("goodEffect", prefabs);
        game.toAsk = 2;
        game.answerBoxShrinkScale = new Vector3(0.9f, 0.9f, 1);
        game.aliHead = Sequence("aliHead", null, 3, 0, 3);
        game.aliHandTransform = Sprite("aliHand", null, 1, 2).transform;
        game.question = Sequence("question", null, questions, -12, 2);
        game.answers = new ObjectSequence[3];
        game.answerSequences = new MultiDimensionalSpriteArray[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject answer = Make("answer_" + i, null, 12, 2 - 2 * i);
            Box(answer, 4, 1.5f);
            game.answerSequences[i] = new MultiDimensionalSpriteArray(questions);
            for (int q = 0; q < questions; q++)
            {
                game.answerSequences[i][q] = Sequence("answer_" + i + "_" + q, answer.transform, 3);
                game.answerSequences[i][q].gameObject.SetActive(q == 0);
            }
            game.answers[i] = answer.AddComponent<ObjectSequence>();
        }

        game.redButton = Sprite("redButton", null, 0, -3).gameObject;
        Box(game.redButton);
        game.redButtonTransform = game.redButton.transform;
        int digits = (game.pointsToGive * game.toAsk).ToString().Length;
        game.playerScoreNumbers = Digits("playerScore", -6, digits);
        game.aliScoreNumbers = Digits("aliScore", 3, digits);
        game.playerLightBulb = Sequence("playerLightBulb", null, 2, -3, -3);
        game.aliLightBulb = Sequence("aliLightBulb", null, 2, 3, -3);
        game.clockArrow = Sprite("clockArrow", null, 0, 4).transform;
    }

    static ObjectSequence[] Digits(string name, float x, int count)
    {
        ObjectSequence[] digits = new ObjectSequence[count];
        for (int i = 0; i < count; i++)
        {
            digits[i] = Sequence(name + "_" + i, null, 10, x + i, -4);
        }
        return digits;
    }
}
