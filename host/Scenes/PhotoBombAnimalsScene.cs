using UnityEngine;
using EduUtils.Visual;

/// <summary>
/// PhotoBombAnimals: three animals of which two show: cat and dog, each a sequence of two variants
/// hiding at slot 0 (x = -2, seen with the camera at its left end) or slot 1 (x = 12, seen at its
/// right end), and bird, with one variant at slot 0; three hearts, the photo and relisten buttons
/// and the four flash edges on the camera.
/// </summary>
public class PhotoBombAnimalsScene : SceneBuilder
{
    public override string Name { get { return "PhotoBombAnimals"; } }

    public override void Build()
    {
        Camera cam = MakeCamera();
        PhotoBombAnimals game = Make("PhotoBombAnimals").AddComponent<PhotoBombAnimals>();
        game.lifeHud = Hearts(3);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.photoFX = Clip("photo");
        game.mainCamera = cam;
        game.cameraMinX = 0;
        game.cameraMaxX = 10;
        game.cameraWaitTime = 1;
        game.nrOfAnimalsToShow = 2;

        // The buttons sit at the camera's centre x, so pressing them does not pan it.
        game.photoButton = Make("photoButton", cam.transform, 0, -4);
        Box(game.photoButton, 1, 1);
        game.relistenButton = Make("relistenButton", cam.transform, 0, 4);
        Box(game.relistenButton, 1, 1);

        string[] names = { "cat", "dog", "bird" };
        game.animals = new ObjectSequence[names.Length];
        game.speechFX = new AudioClip[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            game.speechFX[i] = Clip("say_" + names[i]);
            int variants = names[i] == "bird" ? 1 : 2;
            game.animals[i] = Sequence(names[i], null, variants);
            for (int slot = 0; slot < variants; slot++)
            {
                Transform variant = game.animals[i].children[slot].transform;
                variant.localPosition = new Vector3(slot == 0 ? -2 : 12, -1, 0);
                PhotoBombAnimalController animal = variant.gameObject.AddComponent<PhotoBombAnimalController>();
                animal.spawnPosition = slot;
                animal.exclamationMark = Sprite("exclamation", variant, 0, 1).gameObject;
                animal.exclamationMark.SetActive(false);
            }
        }

        game.photoBlitz = Make("photoBlitz", cam.transform).transform;
        game.photoBlitzScaleUp = Sprite("blitzUp", game.photoBlitz, 0, 6).transform;
        game.photoBlitzScaleDown = Sprite("blitzDown", game.photoBlitz, 0, -6).transform;
        game.photoBlitzScaleLeft = Sprite("blitzLeft", game.photoBlitz, -8, 0).transform;
        game.photoBlitzScaleRight = Sprite("blitzRight", game.photoBlitz, 8, 0).transform;
        game.photoBlitzScaleUpYCoordToMove = 4.5f;
        game.photoBlitzScaleDownYCoordToMove = -4.5f;
        game.photoBlitzScaleLeftXCoordToMove = -6;
        game.photoBlitzScaleRightXCoordToMove = 6;
    }
}
