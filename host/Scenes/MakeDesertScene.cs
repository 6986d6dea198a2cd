using UnityEngine;
using EduUtils.Visual;

/// <summary>
/// MakeDesert: three hearts, the forms panel (round, square), the recipe card prefab with two
/// variants (round: cream, star, optional cherry; square: sauce, cherry, optional planet), the
/// dessert sequence with a left shelf per variant and the right shelf (star, planet, cherry).
/// Items with variants are sequences: shelf items are named after their children. Two desserts.
/// </summary>
public class MakeDesertScene : SceneBuilder
{
    public override string Name { get { return "MakeDesert"; } }

    public override void Build()
    {
        MakeCamera();
        Transform prefabs = Prefabs();
        MakeDesert game = Make("MakeDesert").AddComponent<MakeDesert>();
        game.toAsk = 2;
        game.lifeHUD = Hearts(3);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.clickFX = Clip("click");
        game.goodEffectPrefab = Effect("goodEffect", prefabs);
        game.recipeSpawnPosition = new Vector3(9, 2.5f, 0);
        game.leftShelfLocalY = -2;
        game.rightShelfY = -3;

        game.form = Make("forms", null, 0, -3);
        game.formsToClick = new[] { Form("round", game.form.transform, -2), Form("square", game.form.transform, 2) };
        game.form.SetActive(false);

        GameObject card = Make("recipe", prefabs);
        Box(card, 3, 2);
        RecipeController recipe = card.AddComponent<RecipeController>();
        recipe.itemPositions = new[] { Vector3.zero, Vector3.zero, Vector3.zero, new Vector3(1, -0.5f, 0) };
        Card(card, 0, new[] { "round", "cream", "star" }, "cherry");
        Card(card, 1, new[] { "square", "sauce", "cherry" }, "planet");
        card.AddComponent<ObjectSequence>();
        game.recipePrefab = card;

        GameObject desert = Make("desert", null, 0, -1);
        Desert(desert.transform, 0, "cream", "star", "cherry");
        Desert(desert.transform, 1, "sauce", "cherry", "planet");
        game.desert = desert.AddComponent<ObjectSequence>();
        desert.SetActive(false);

        game.rightShelfTransform = Make("rightShelf", null, 5, -9).transform;
        game.rightShelfItems = new[] { Item("star", game.rightShelfTransform, -1.2f), Item("planet", game.rightShelfTransform, 0), Item("cherry", game.rightShelfTransform, 1.2f) };
    }

    static GameObject Item(string name, Transform parent, float x)
    {
        GameObject go = Sprite(name, parent, x, 0).gameObject;
        Box(go);
        return go;
    }

    static GameObject Form(string name, Transform panel, float x)
    {
        GameObject form = Item(name, panel, x);
        form.AddComponent<FormController>().highlight = Make("highlight", form.transform);
        form.GetComponent<FormController>().highlight.SetActive(false);
        return form;
    }

    /// <summary>A card item: a sequence of two when the dessert shows it in variants (or counts it), else a sprite.</summary>
    static GameObject CardItem(string name, Transform parent)
    {
        return name == "cream" || name == "sauce" || name == "star" || name == "planet"
            ? Sequence(name, parent, 2).gameObject : Sprite(name, parent).gameObject;
    }

    static void Card(GameObject card, int v, string[] needed, string optional)
    {
        GameObject variant = Make("recipe_" + v, card.transform);
        variant.SetActive(v == 0);
        RecipeItems items = variant.AddComponent<RecipeItems>();
        items.neededItems = new GameObject[needed.Length];
        for (int i = 0; i < needed.Length; i++)
        {
            items.neededItems[i] = CardItem(needed[i], variant.transform);
        }
        items.optionalItems = new[] { CardItem(optional, variant.transform) };
    }

    /// <summary>A dessert variant: child 0 its left shelf (the sequence item's variants), child 1 the dessert's items.</summary>
    static void Desert(Transform desert, int v, params string[] names)
    {
        GameObject variant = Make("desert_" + v, desert);
        variant.SetActive(v == 0);
        DesertController controller = variant.AddComponent<DesertController>();
        controller.leftShelfTransform = Make("leftShelf", variant.transform, -5, -7).transform;
        controller.leftShelfItems = new[] { Item(names[0] + "_0", controller.leftShelfTransform, 0), Item(names[0] + "_1", controller.leftShelfTransform, 1.2f) };
        Transform plate = Make("plate", variant.transform).transform;
        controller.items = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject item = i == 0 ? Sequence(names[i], plate, 2).gameObject : Sprite(names[i], plate).gameObject;
            if (names[i] == "star" || names[i] == "planet")
            {
                for (int s = 0; s < 3; s++)
                {
                    Sprite(names[i] + "_" + s, item.transform).gameObject.SetActive(false);
                }
            }
            item.SetActive(false);
            controller.items[i] = item;
        }
    }
}
