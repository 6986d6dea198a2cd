using UnityEngine;

/// <summary>
/// Pipes: two levels at the same place. level_0 is one row of two straight pieces; level_1 is two
/// rows of two curves, joined by turning pipe_0_1 to 0, pipe_1_1 to 180, pipe_1_0 to 90 and
/// pipe_0_0 to 270 degrees. Cell pipe_R_C lies at (C, -R); the panel (with the start point) spawns
/// right of row 0, the battery (with the end point) left of it.
/// </summary>
public class PipesScene : SceneBuilder
{
    public override string Name { get { return "Pipes"; } }

    public override void Build()
    {
        MakeCamera(0.5f, -0.5f);
        PipeLevelManager manager = Make("PipeLevelManager").AddComponent<PipeLevelManager>();
        manager.goodFX = Clip("good");
        manager.clickFX = Clip("click");
        manager.levels = new[] { Level("level_0", 1, PipeElement.PipeElementType.STRAIT), Level("level_1", 2, PipeElement.PipeElementType.CURVE) };
    }

    static PipeGameLevel Level(string name, int rows, PipeElement.PipeElementType type)
    {
        GameObject go = Make(name);
        go.SetActive(false);
        PipeGameLevel level = go.AddComponent<PipeGameLevel>();
        level.gameTime = 20;
        level.clockArrow = Sprite("clockArrow", go.transform, 4, 3).transform;
        level.grid = Make("grid", go.transform).AddComponent<PipeElementGrid>();
        level.grid.rows = new PipeElementArray[rows];
        for (int r = 0; r < rows; r++)
        {
            level.grid.rows[r] = new PipeElementArray(2);
            for (int c = 0; c < 2; c++)
            {
                PipeElement cell = Element("pipe_" + r + "_" + c, level.grid.transform, c, -r, type);
                Box(cell.gameObject, 0.9f, 0.9f);
                level.grid.rows[r][c] = cell;
            }
        }
        level.solarPanel = Sprite("solarPanel", go.transform, 6, 0).transform;
        level.startPoint = Element("startPoint", level.solarPanel, 0, 0, PipeElement.PipeElementType.STRAIT);
        level.solarPanelSpawnPoints = new[] { Make("panelSpawn_0", go.transform, 2, 0).transform };
        level.battery = Sprite("battery", go.transform, -6, 0).transform;
        // Turned round, so the end point's first opening faces the grid.
        level.endPoint = Element("endPoint", level.battery, 0, 0, PipeElement.PipeElementType.STRAIT);
        level.endPoint.transform.localEulerAngles = new Vector3(0, 0, 180);
        level.batterySpawnPoints = new[] { Make("batterySpawn_0", go.transform, -1, 0).transform };
        return level;
    }

    /// <summary>A piece with its straight, curve and editor pipes, the chosen one shown.</summary>
    static PipeElement Element(string name, Transform parent, float x, float y, PipeElement.PipeElementType type)
    {
        PipeElement element = Sprite(name, parent, x, y).gameObject.AddComponent<PipeElement>();
        element.elementType = type;
        element.pipes = new[]
        {
            Pipe("straight", element, new Vector2(-0.5f, 0), new Vector2(0.5f, 0)),
            Pipe("curve", element, new Vector2(0.5f, 0), new Vector2(0, -0.5f)),
            Pipe("editor", element)
        };
        for (int i = 0; i < 3; i++)
        {
            element.pipes[i].gameObject.SetActive(i == (int)type);
        }
        return element;
    }

    /// <summary>A pipe whose openings (children 0 and 1) join as one pair; child 2 lights up.</summary>
    static Pipe Pipe(string name, PipeElement element, params Vector2[] openings)
    {
        Pipe pipe = Sprite(name, element.transform).gameObject.AddComponent<Pipe>();
        pipe.parentElement = element;
        pipe.interactive = true;
        pipe.colliders = new Pipe.ColliderPair[openings.Length / 2];
        BoxCollider2D[] boxes = new BoxCollider2D[openings.Length];
        for (int i = 0; i < openings.Length; i++)
        {
            boxes[i] = Box(Make("opening_" + i, pipe.transform, openings[i].x, openings[i].y), 0.2f, 0.2f, true);
        }
        for (int i = 0; i < pipe.colliders.Length; i++)
        {
            pipe.colliders[i].col1 = boxes[2 * i];
            pipe.colliders[i].col2 = boxes[2 * i + 1];
        }
        Sprite("light", pipe.transform).gameObject.SetActive(false);
        return pipe;
    }
}
