/*
 * Builds the WhackAVolcano scene by making the camera and a WhackAVolcano component, then filling
 * its fields: hearts, sound clips, a screen overlay on the camera, a photo view under the prefabs,
 * two pictures with a grayscale effect and three volcanoes. Each volcano gets three particle
 * objects from Particles, which differ only in name and duration.
 */
using UnityEngine;
using EduUtils.Events;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// WhackAVolcano: three hearts, two grey pictures, three volcanoes (volcano_0..2, each with a
/// collider and inactive smoke, explosion and flow particle events that the volcano plays itself),
/// the photo view prefab and the screen overlay on the camera.
/// </summary>
public class WhackAVolcanoScene : SceneBuilder
{
    public override string Name { get { return "WhackAVolcano"; } }

    public override void Build()
    {
        Camera cam = MakeCamera();
        Transform prefabs = Prefabs();
        WhackAVolcano game = Make("WhackAVolcano").AddComponent<WhackAVolcano>();
        game.lifeHud = Hearts(3);
        game.badFX = Clip("bad");
        game.photoFX = Clip("photo");
        game.overlay = cam.gameObject.AddComponent<ScreenOverlay>();
        // The overlay starts at zero strength, so the game has to raise it before it shows.
        game.overlay.intensity = 0;
        game.photoView = Sprite("photoView", prefabs).gameObject;

        game.pictures = new _2dxFX_GrayScale[2];
        for (int i = 0; i < game.pictures.Length; i++)
        {
            // x = -2 + 4 * i places picture_0 at x -2 and picture_1 at x 2, both at y 3.
            game.pictures[i] = Sprite("picture_" + i, null, -2 + 4 * i, 3).gameObject.AddComponent<_2dxFX_GrayScale>();
        }

        game.volcanos = new VolcanoMole[3];
        for (int i = 0; i < game.volcanos.Length; i++)
        {
            // x = -4 + 4 * i spaces the volcanoes at -4, 0 and 4.
            SpriteRenderer volcano = Sprite("volcano_" + i, null, -4 + 4 * i, -2);
            Box(volcano.gameObject, 2, 2);
            // The chained assignment stores the component in the array and keeps it in mole for
            // the next three lines.
            VolcanoMole mole = game.volcanos[i] = volcano.gameObject.AddComponent<VolcanoMole>();
            mole.smoke = Particles("smoke", volcano.transform, 2);
            mole.explosion = Particles("explosion", volcano.transform, 1.5f);
            mole.flow = Particles("flow", volcano.transform, 4);
        }
    }

    /// <summary>
    /// Makes a stopped particle system one unit above the volcano, with one cycle lasting the given
    /// seconds.
    /// </summary>
    static ParticleSystemEvent Particles(string name, Transform volcano, float seconds)
    {
        GameObject go = Make(name, volcano, 0, 1);
        ParticleSystem system = go.AddComponent<ParticleSystem>();
        system.playOnAwake = false;
        // MainModule is a struct, but its setters write straight to the particle system, so
        // setting duration on this copy takes effect.
        ParticleSystem.MainModule main = system.main;
        main.duration = seconds;
        go.SetActive(false);
        return go.AddComponent<ParticleSystemEvent>();
    }
}
