/*
 * Builds the treasure scene: a camera, an inactive prefab holder, the game with its hearts, clips
 * and good effect, a requirement sequence, four clickable pictures and a legend panel that points
 * back to the game. Each picture keeps, in imageSequences, one two-variant sequence per
 * requirement kind, and only the first of them starts active.
 */
using UnityEngine;
using EduUtils.Visual;

/// <summary>
/// FindTheTreasure: a requirement sequence, four pictures (each a sequence of requirement pictures,
/// each of those a sequence of two variants), three hearts, the good effect and the legend panel.
/// </summary>
public class FindTheTreasureScene : SceneBuilder
{
    public override string Name { get { return "FindTheTreasure"; } }

    public override void Build()
    {
        const int kinds = 4;
        MakeCamera();
        Transform prefabs = Prefabs();
        FindTheTreasure game = Make("FindTheTreasure").AddComponent<FindTheTreasure>();
        game.lifeHud = Hearts(3);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.clickFX = Clip("click");
        game.goodEffectPrefab = Effect("goodEffect", prefabs);
        game.requirement = Sequence("requirement", null, kinds, 0, 3);
        game.images = new ObjectSequence[4];
        game.imageSequences = new MultiDimensionalSpriteArray[4];
        for (int i = 0; i < game.images.Length; i++)
        {
            // Pictures sit 3 apart: x = -4.5, -1.5, 1.5 and 4.5 for i = 0 to 3.
            GameObject image = Make("image_" + i, null, -4.5f + 3 * i, 0);
            Box(image, 2, 2);
            // Sized by kinds, the same count as the requirement sequence's children, so index j
            // lines up with a requirement picture.
            game.imageSequences[i] = new MultiDimensionalSpriteArray(kinds);
            for (int j = 0; j < kinds; j++)
            {
                game.imageSequences[i][j] = Sequence("image_" + i + "_" + j, image.transform, 2);
                // Only kind 0 starts shown, matching the requirement sequence, whose child 0 is
                // the one shown.
                game.imageSequences[i][j].gameObject.SetActive(j == 0);
            }
            game.images[i] = image.AddComponent<ObjectSequence>();
        }

        GameObject panel = Make("legendPanel", null, 0, -4);
        Box(panel, 4, 1);
        LegendPanelController legend = panel.AddComponent<LegendPanelController>();
        legend.mainScript = game;
        legend.thisTransform = panel.transform;
        legend.YPositionToMove = -2;
    }
}
