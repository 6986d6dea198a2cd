using System.Linq;
using UnityEngine;
using EduUtils.Visual;

/// <summary>
/// Library pieces no game here uses, with their callers' part: a three-digit
/// ObjectSequenceNumberDisplay, a sprite kept on a sorting layer by RendererLayer, and a board that
/// deals six candies from a BrarilinCandyGenerator at load.
/// </summary>
public class PiecesScene : SceneBuilder
{
    public override string Name { get { return "Pieces"; } }

    public override void Build()
    {
        MakeCamera();
        GameObject display = Make("display", null, 0, 3);
        ObjectSequenceNumberDisplay numbers = display.AddComponent<ObjectSequenceNumberDisplay>();
        numbers.numbers = new[] { Sequence("hundreds", display.transform, 10, -1), Sequence("tens", display.transform, 10), Sequence("units", display.transform, 10, 1) };

        Sprite("layered", null, -4, 0).gameObject.AddComponent<RendererLayer>().sortingLayer = "foreground";
        Sprite("unlayered", null, -2, 0).gameObject.AddComponent<RendererLayer>().sortingLayer = "";

        Transform prefabs = Prefabs();
        CandyBoard board = Make("board", null, 0, -2).AddComponent<CandyBoard>();
        board.generator = new BrarilinCandyGenerator();
        board.generator.candiePrefabs = new CrushCandyElement[4];
        for (int i = 0; i < board.generator.candiePrefabs.Length; i++)
        {
            SpriteRenderer candy = Sprite("candyType" + (i + 3), prefabs);
            GameObject explosion = Make("explosion", candy.transform);
            explosion.SetActive(false);
            BrarilinCrushElement element = candy.gameObject.AddComponent<BrarilinCrushElement>();
            element.type = i + 3;
            element.explosionObject = explosion;
            element.explosionAnimation = explosion.AddComponent<Animator>();
            element.explosionAnimation.enabled = false;
            board.generator.candiePrefabs[i] = element;
        }
    }
}

/// <summary>The host's stand-in for a crush board: deals six candies in a row at load.</summary>
public class CandyBoard : MonoBehaviour
{
    public BrarilinCandyGenerator generator;

    void Start()
    {
        generator.Awake();
        for (int i = 0; i < 6; i++)
        {
            CrushCandyElement candy = Instantiate(generator.getElement(), new Vector3(-2.5f + i, -2, 0), Quaternion.identity);
            candy.name = "candy_" + i;
            candy.transform.parent = transform;
        }
        Debug.Log("dealt " + generator.given + " candies: " + string.Join(" ", GetComponentsInChildren<CrushCandyElement>().Select(c => c.type)));
    }
}
