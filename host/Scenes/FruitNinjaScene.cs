using UnityEngine;
using EduUtils.Visual;

/// <summary>
/// FruitNinja: three hearts, the relisten button, one light sequence, seven fruit prefabs (partner
/// groups 0/1, 2/3, 4/5/6), each with two variants of whole fruit, puff and two halves, a bomb
/// prefab with its effect, and three spawn points below the screen. Two rounds of two waves.
/// </summary>
public class FruitNinjaScene : SceneBuilder
{
    public override string Name { get { return "FruitNinja"; } }

    static readonly string[] Fruits = { "apple", "pear", "plum", "cherry", "lemon", "orange", "grape" };

    public override void Build()
    {
        MakeCamera();
        Transform prefabs = Prefabs();
        FruitNinja game = Make("FruitNinja").AddComponent<FruitNinja>();
        game.toAskSameFruitType = 2;
        game.toAsk = 2;
        game.lifeHud = Hearts(3);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.bombFX = Clip("bomb");
        game.relistenButton = Make("relisten", null, 7, 4);
        Box(game.relistenButton);
        game.lights = new[] { Sequence("light", null, 2, 0, 4) };
        game.speechFX = new AudioClip[Fruits.Length];
        game.fruitPrefabs = new GameObject[Fruits.Length];
        for (int i = 0; i < Fruits.Length; i++)
        {
            game.speechFX[i] = Clip("say_" + Fruits[i], 1);
            game.fruitPrefabs[i] = Fruit(Fruits[i], prefabs);
        }

        GameObject bomb = Body("bomb", prefabs);
        bomb.AddComponent<BombController>().bombEffectPrefab = Effect("bombEffect", prefabs);
        game.bombPrefab = bomb;

        game.fruitSpawnPositions = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            game.fruitSpawnPositions[i] = Make("spawn_" + i, null, -4 + 4 * i, -6).transform;
        }
    }

    /// <summary>A launched object: a body and a trigger collider (it only needs the pointer).</summary>
    static GameObject Body(string name, Transform prefabs)
    {
        GameObject go = Make(name, prefabs);
        go.AddComponent<Rigidbody2D>();
        Box(go, 1, 1, true);
        return go;
    }

    static GameObject Fruit(string name, Transform prefabs)
    {
        GameObject fruit = Body(name, prefabs);
        FruitTypeController type = fruit.AddComponent<FruitTypeController>();
        type.fruits = new FruitController[2];
        for (int v = 0; v < 2; v++)
        {
            GameObject variant = Make(name + "_" + v, fruit.transform);
            variant.SetActive(v == 0);
            FruitController parts = variant.AddComponent<FruitController>();
            parts.fullFruit = Sprite("whole", variant.transform).gameObject;
            parts.puffEffect = Make("puff", variant.transform);
            parts.puffEffect.SetActive(false);
            parts.halfFruits = new GameObject[2];
            for (int h = 0; h < 2; h++)
            {
                parts.halfFruits[h] = Sprite("half_" + h, variant.transform).gameObject;
                parts.halfFruits[h].AddComponent<Rigidbody2D>().simulated = false;
                parts.halfFruits[h].SetActive(false);
            }
            type.fruits[v] = parts;
        }
        fruit.AddComponent<ObjectSequence>();
        return fruit;
    }
}
