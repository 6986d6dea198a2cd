using UnityEngine;
using EduUtils.Visual;

/// <summary>
/// RocketCoordinateGame: two hearts, two question types, two boards of two questions each, four
/// ports showing the digits 0-3 (each a digit sequence with an upper and a lower door), one display
/// per question (light bulb and three digits, 0-3 being all the answers use), a result object per question and the relisten button.
/// </summary>
public class RocketCoordinateGameScene : SceneBuilder
{
    public override string Name { get { return "RocketCoordinateGame"; } }

    public override void Build()
    {
        MakeCamera();
        RocketCoordinateGame game = Make("RocketCoordinateGame").AddComponent<RocketCoordinateGame>();
        game.lifeHud = Hearts(2);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.clickFX = Clip("click");
        game.speechFX = new[] { Clip("speech_1", 2), Clip("speech_2", 2) };
        game.debugTexts = new[] { "question type 1", "question type 2" };
        game.relistenButton = Make("relisten", null, 6, 4);
        Box(game.relistenButton);

        // Both boards: the first answer holds a 2, the last a 1 (the result numbers).
        game.boards = new[]
        {
            Board("north", new[] { 1, 2, 3, 0 }, new[] { 1, 2 }, new[] { 213, 301 }),
            Board("south", new[] { 0, 3, 2, 1 }, new[] { 2, 1 }, new[] { 320, 102 })
        };
        game.resultNumbers = new[] { 2, 1 };
        game.resultObjects = new GameObject[2];
        game.dispalys = new NumberDisplay[2];
        for (int q = 0; q < 2; q++)
        {
            game.resultObjects[q] = Sprite("result_" + q, null, -3 + 6 * q, 4).gameObject;
            game.resultObjects[q].SetActive(false);
            NumberDisplay display = Make("display_" + q, null, -3 + 6 * q, 2).AddComponent<NumberDisplay>();
            display.lightBulb = Sequence("light_" + q, display.transform, 2, -2, 0);
            display.numbers = new ObjectSequence[3];
            for (int d = 0; d < 3; d++)
            {
                display.numbers[d] = Sequence("digit_" + q + "_" + d, display.transform, 4, d - 1, 0);
            }
            game.dispalys[q] = display;
        }

        game.ports = new NumberPort[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject go = Make("port_" + i, null, -3 + 2 * i, -2);
            Box(go, 1.5f, 2);
            // The digits are the port's own sequence; the doors are children too, so it names them.
            ObjectSequence sequence = go.AddComponent<ObjectSequence>();
            sequence.children = new GameObject[4];
            for (int n = 0; n < 4; n++)
            {
                sequence.children[n] = Sprite("portDigit_" + i + "_" + n, go.transform).gameObject;
                sequence.children[n].SetActive(n == 0);
            }
            NumberPort port = go.AddComponent<NumberPort>();
            port.sprite = sequence;
            port.upperDoor = Sprite("upperDoor", go.transform, 0, 1.14f).gameObject;
            port.lowerDoor = Sprite("lowerDoor", go.transform, 0, -1.14f).gameObject;
            game.ports[i] = port;
        }
    }

    static CoordinateBoard Board(string name, int[] numbers, int[] qTypes, int[] answers)
    {
        CoordinateBoard board = Make("board_" + name).AddComponent<CoordinateBoard>();
        board.boardName = name;
        board.numbers = numbers;
        board.qTypes = qTypes;
        board.answers = answers;
        return board;
    }
}
