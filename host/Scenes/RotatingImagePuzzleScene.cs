using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

/// <summary>
/// RotatingImagePuzzle: three hearts, two images of four pieces (each image holds its piece
/// sequence), the result images (each holds its frame and its 2x2 slots, hidden until placed), the
/// left and right rotate buttons, the good effect and a reload button.
/// </summary>
public class RotatingImagePuzzleScene : SceneBuilder
{
    public override string Name { get { return "RotatingImagePuzzle"; } }

    public override void Build()
    {
        const int count = 2, pieces = 4;
        MakeCamera();
        Transform prefabs = Prefabs();
        RotatingImagePuzzle game = Make("RotatingImagePuzzle").AddComponent<RotatingImagePuzzle>();
        game.lifeHUD = Hearts(3);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.clickFX = Clip("click");
        game.goodEffectPrefab = Effect("goodEffect", prefabs);
        game.toAsk = 2;
        game.images = Sequence("image", null, count, -4, 0);
        game.puzzleImage = Sequence("result", null, count, 3, 0);
        game.imagePieces = new ObjectSequence[count];
        game.puzzleImagePieces = new MultiDimensionalGameObjectArray[count];
        game.imageFrames = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            game.imagePieces[i] = Sequence("pieces_" + i, game.images.children[i].transform, pieces);
            Transform result = game.puzzleImage.children[i].transform;
            game.imageFrames[i] = Sprite("frame_" + i, result).gameObject;
            game.puzzleImagePieces[i] = new MultiDimensionalGameObjectArray(pieces);
            for (int j = 0; j < pieces; j++)
            {
                SpriteRenderer slot = Sprite("slot_" + i + "_" + j, result, j % 2 * 1.2f - 0.6f, 0.6f - j / 2 * 1.2f);
                slot.enabled = false;
                Box(slot.gameObject);
                game.puzzleImagePieces[i][j] = slot.gameObject;
            }
        }

        game.rotateButtons = new[] { Make("rotateLeft", null, -5, -3), Make("rotateRight", null, -3, -3) };
        foreach (GameObject button in game.rotateButtons)
        {
            Box(button);
        }
        GameObject reload = Make("reload", null, 6, 4);
        Box(reload);
        reload.AddComponent<PuzzleReloadButton>();
    }
}
