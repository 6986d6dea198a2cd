using UnityEngine;
using EduUtils.GameUtil;

/// <summary>
/// SwapPuzzle: two hearts, two hidden 2x3 grids of pictures (A00..A12, B00..B12; each a one-sprite
/// sequence with a collider and its PictureController), the send button, six side slots and the
/// corner the solved pictures fly to.
/// </summary>
public class SwapPuzzleScene : SceneBuilder
{
    public override string Name { get { return "SwapPuzzle"; } }

    public override void Build()
    {
        MakeCamera();
        SwapPuzzle game = Make("SwapPuzzle").AddComponent<SwapPuzzle>();
        game.lifeHud = Hearts(2);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.clickFX = Clip("click");
        game.grids = new[] { Grid("A"), Grid("B") };
        game.sendButton = Make("send", null, -2, -3);
        Box(game.sendButton, 2, 1);
        game.goodPicturePositions = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            game.goodPicturePositions[i] = Make("slot_" + i, null, 3 + 1.5f * (i / 3), 1.5f - 1.5f * (i % 3)).transform;
        }
        game.rightDownCorner = Make("corner", null, 7, -4).transform;
    }

    /// <summary>A hidden grid of two rows of three pictures, named grid + row + column.</summary>
    static GridRep Grid(string name)
    {
        GameObject go = Make("grid" + name, null, -2, 0);
        GridRep grid = go.AddComponent<GridRep>();
        grid.rows = new MultiDimensionalGameObjectArray[2];
        for (int r = 0; r < 2; r++)
        {
            grid.rows[r] = new MultiDimensionalGameObjectArray(3);
            for (int c = 0; c < 3; c++)
            {
                GameObject picture = Sequence(name + r + c, go.transform, 1, 1.5f * (c - 1), 0.75f - 1.5f * r).gameObject;
                Box(picture);
                picture.AddComponent<PictureController>();
                grid.rows[r][c] = picture;
            }
        }
        go.SetActive(false);
        return grid;
    }
}
