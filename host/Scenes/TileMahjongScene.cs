/*
 * Builds the TileMahjong manager and two identical level prefabs under the prefab root, both
 * sharing one good-effect prefab. Each level gets a five-cell grid for layer 0 and a one-cell grid
 * for layer 1, then six tiles whose x comes from the same formula as the cells, so tile i sits on
 * cell i of its layer. The level's controller, game-object and sequence arrays are filled in tile
 * index order, so the same index in each array points at the same tile.
 */
using System.Linq;
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

/// <summary>
/// TileMahjong: three hearts, two levels of three pairs. Layer 0 holds tile_0..tile_4 in one row,
/// layer 1 holds tile_5 covering tile_0; the pairs are tile_0-tile_1, tile_2-tile_3, tile_5-tile_4.
/// </summary>
public class TileMahjongScene : SceneBuilder
{
    public override string Name { get { return "TileMahjong"; } }

    public override void Build()
    {
        MakeCamera();
        Transform prefabs = Prefabs();
        TileMahjongLevelManager manager = Make("TileMahjongLevelManager").AddComponent<TileMahjongLevelManager>();
        manager.lifeHUD = Hearts(3);
        manager.goodFX = Clip("good");
        manager.badFX = Clip("bad");
        manager.clickFX = Clip("click");
        // The effect is made once and handed to both levels, so they hold the same prefab
        // reference.
        ParticleSystemCleaner effect = Effect("goodEffect", prefabs);
        manager.levels = new[] { Level("level_0", prefabs, effect), Level("level_1", prefabs, effect) };
    }

    static TileMahjong Level(string name, Transform prefabs, ParticleSystemCleaner effect)
    {
        TileMahjong level = Make(name, prefabs).AddComponent<TileMahjong>();
        level.goodEffectPrefab = effect;
        level.gridLayer0 = Grid("layer0", level.transform, 5);
        level.gridLayer1 = Grid("layer1", level.transform, 1);
        TileController[] tiles = new TileController[6];
        for (int i = 0; i < tiles.Length; i++)
        {
            // Tiles 0 to 4 take columns 0 to 4 on layer 0; tile 5 takes column 0 on layer 1, so it
            // sits at x -4, on top of tile_0.
            tiles[i] = Tile("tile_" + i, level.transform, i < 5 ? i : 0, i < 5 ? 0 : 1);
        }
        // tile_0 starts unclickable because tile_5 covers it.
        tiles[0].clickable = false;
        // Only tiles 0, 2 and 5 get their partner set here; tiles 1, 3 and 4 keep the TilePair
        // default.
        tiles[0].GetComponent<TilePair>().tilePair = tiles[1];
        tiles[2].GetComponent<TilePair>().tilePair = tiles[3];
        tiles[5].GetComponent<TilePair>().tilePair = tiles[4];
        // Take(5) and Skip(5) split the array by index, which matches the layers.
        level.tileLayer0Controllers = tiles.Take(5).ToArray();
        level.tileLayer1Controllers = tiles.Skip(5).ToArray();
        level.tiles0 = level.tileLayer0Controllers.Select(t => t.gameObject).ToArray();
        level.tiles1 = level.tileLayer1Controllers.Select(t => t.gameObject).ToArray();
        // GetComponent finds the tile's own sequence, the one Tile adds over pictures and words,
        // not the child sequences.
        level.tileLayer0Sequences = level.tiles0.Select(t => t.GetComponent<ObjectSequence>()).ToArray();
        level.tileLayer1Sequences = level.tiles1.Select(t => t.GetComponent<ObjectSequence>()).ToArray();
        return level;
    }

    /// <summary>One row of cells, x = -4 + 2 * column.</summary>
    static GridRep Grid(string name, Transform level, int columns)
    {
        GridRep grid = Make(name, level).AddComponent<GridRep>();
        grid.rows = new[] { new MultiDimensionalGameObjectArray(columns) };
        for (int y = 0; y < columns; y++)
        {
            // Column 0 lands at x -4 and column 4 at x 4.
            grid.rows[0][y] = Make(name + "_cell_" + y, grid.transform, -4 + 2 * y, 0);
        }
        return grid;
    }

    /// <summary>
    /// A tile: its own sequence over child 0 (two pairs of pictures) and child 1 (two pairs of
    /// words), then the highlight, the background, and two decorations that show the same index.
    /// </summary>
    static TileController Tile(string name, Transform level, int column, int layer)
    {
        GameObject tile = Make(name, level, -4 + 2 * column, 0);
        GameObject pictures = Sequence("pictures", tile.transform, 4).gameObject;
        GameObject words = Sequence("words", tile.transform, 4).gameObject;
        Sprite("highlight", tile.transform).gameObject.SetActive(false);
        Sequence("background", tile.transform, 2);
        Sequence("star", tile.transform, 1);
        Sequence("cycle", tile.transform, 1);
        Box(tile, 1.5f, 1.5f);
        // Setting children limits the tile's sequence to pictures and words; highlight, background
        // and decorations stay outside it.
        tile.AddComponent<ObjectSequence>().children = new[] { pictures, words };
        tile.AddComponent<TilePair>();
        TileController controller = tile.AddComponent<TileController>();
        // The controller's y holds the column, the same index the grid uses.
        controller.y = column;
        controller.layer = layer;
        return controller;
    }
}
