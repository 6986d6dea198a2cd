using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

/// <summary>
/// Builds one scene in code: only the objects, components and inspector values the game's code
/// reads, with blank art. Every subclass is registered by its Name.
/// </summary>
public abstract class SceneBuilder
{
    public abstract string Name { get; }
    public abstract void Build();

    protected static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>An object with a blank sprite.</summary>
    protected static SpriteRenderer Sprite(string name, Transform parent = null, float x = 0, float y = 0)
    {
        return Make(name, parent, x, y).AddComponent<SpriteRenderer>();
    }

    protected static BoxCollider2D Box(GameObject go, float width = 1, float height = 1, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    protected static Camera MakeCamera(float x = 0, float y = 0)
    {
        GameObject go = Make("Main Camera", null, x, y);
        go.transform.position = new Vector3(x, y, -10);
        return go.AddComponent<Camera>();
    }

    /// <summary>The inactive holder of the scene's prefabs: their scripts never run.</summary>
    protected static Transform Prefabs()
    {
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        return holder.transform;
    }

    protected static AudioClip Clip(string name, float seconds = 0.5f)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    /// <summary>A sequence whose children are blank sprites named name_0, name_1, ...; child 0 shows.</summary>
    protected static ObjectSequence Sequence(string name, Transform parent, int count, float x = 0, float y = 0)
    {
        GameObject go = Make(name, parent, x, y);
        for (int i = 0; i < count; i++)
        {
            Sprite(name + "_" + i, go.transform).gameObject.SetActive(i == 0);
        }
        return go.AddComponent<ObjectSequence>();
    }

    protected static LifeHUD Hearts(int count, float x = -6, float y = 4)
    {
        GameObject go = Make("Hearts", null, x, y);
        LifeHUD hud = go.AddComponent<LifeHUD>();
        hud.hearts = new SpriteRenderer[count];
        for (int i = 0; i < count; i++)
        {
            hud.hearts[i] = Sprite("heart_" + i, go.transform, i, 0);
        }
        return hud;
    }

    /// <summary>A particle effect prefab that cleans itself up when done.</summary>
    protected static ParticleSystemCleaner Effect(string name, Transform prefabs, float seconds = 1)
    {
        GameObject go = Make(name, prefabs);
        ParticleSystem system = go.AddComponent<ParticleSystem>();
        ParticleSystem.MainModule main = system.main;
        main.duration = seconds;
        return go.AddComponent<ParticleSystemCleaner>();
    }
}
