using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

/// <summary>
/// RebusLitere: two hearts, one 5x6 grid of letter tiles holding CARTE, TEAVA and PERNA in rows 0,
/// 2 and 4 and LAMPA down column 5 (TA and AA are letter sprites read as T and A), and four
/// pictures, each a sequence of the four words' pictures (one WORD_0 variant each, for grid 0)
/// under a parent whose first child is its background.
/// </summary>
public class RebusLitereScene : SceneBuilder
{
    public override string Name { get { return "RebusLitere"; } }

    static readonly string[] Alphabet = { "A", "AA", "C", "E", "L", "M", "N", "P", "R", "T", "TA", "V" };
    static readonly string[][] Rows =
    {
        new[] { "C", "A", "R", "T", "E", "L" },
        new[] { "M", "V", "N", "L", "C", "A" },
        new[] { "TA", "E", "A", "V", "AA", "M" },
        new[] { "V", "A", "C", "L", "E", "P" },
        new[] { "P", "E", "R", "N", "AA", "AA" }
    };
    static readonly string[] Words = { "CARTE", "TEAVA", "PERNA", "LAMPA" };

    public override void Build()
    {
        MakeCamera();
        Transform prefabs = Prefabs();
        RebusLitere game = Make("RebusLitere").AddComponent<RebusLitere>();
        game.lifeHud = Hearts(2);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.clickFX = Clip("click");
        game.goodEffectPrefab = Effect("goodEffect", prefabs);
        game.letterBackgroundColor = new Color(1, 0.9f, 0.3f);
        game.letterColor = new Color(0.2f, 0.3f, 1);

        GridRep grid = Make("grid", null, -7, 3).AddComponent<GridRep>();
        grid.rows = new MultiDimensionalGameObjectArray[Rows.Length];
        for (int x = 0; x < Rows.Length; x++)
        {
            grid.rows[x] = new MultiDimensionalGameObjectArray(Rows[x].Length);
            for (int y = 0; y < Rows[x].Length; y++)
            {
                grid.rows[x][y] = Tile("tile_" + x + "_" + y, grid.transform, y, -x, Rows[x][y]);
            }
        }
        game.grids = new[] { grid };

        game.bookImages = new ObjectSequence[4];
        game.bookImageParts = new MultiDimensionalSpriteArray[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject book = Make("book_" + i, null, 1 + 2.5f * i, 0);
            Sprite("background_" + i, book.transform);
            GameObject picture = Make("picture_" + i, book.transform);
            Box(picture, 2, 2);
            game.bookImageParts[i] = new MultiDimensionalSpriteArray(Words.Length);
            for (int w = 0; w < Words.Length; w++)
            {
                // A picture of the word, whose variant for grid 0 is named WORD_0.
                SpriteRenderer part = Sprite(Words[w] + "_picture_" + i, picture.transform);
                part.gameObject.SetActive(w == 0);
                Sprite(Words[w] + "_0", part.transform);
                game.bookImageParts[i][w] = part.gameObject.AddComponent<ObjectSequence>();
            }
            game.bookImages[i] = picture.AddComponent<ObjectSequence>();
        }
    }

    /// <summary>A tile: off and on states, each holding the letter sequence; the off one shows the letter.</summary>
    static GameObject Tile(string name, Transform grid, float x, float y, string letter)
    {
        GameObject tile = Make(name, grid, x, y);
        Box(tile, 0.9f, 0.9f);
        foreach (string state in new[] { "off", "on" })
        {
            SpriteRenderer back = Sprite(state, tile.transform);
            back.gameObject.SetActive(state == "off");
            GameObject letters = Make("letters", back.transform);
            foreach (string l in Alphabet)
            {
                Sprite(l, letters.transform);
            }
            letters.AddComponent<ObjectSequence>().setCurrentChildIndex(state == "off" ? System.Array.IndexOf(Alphabet, letter) : 0);
        }
        tile.AddComponent<ObjectSequence>();
        tile.AddComponent<LetterController>();
        return tile;
    }
}
