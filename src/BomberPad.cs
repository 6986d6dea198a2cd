/*
 * A single grid cell that holds its type, sprite, fire flag and an optional character to spawn. It
 * runs in edit mode, so changing padType in the inspector updates the sprite, and in play mode it
 * spawns its character on Start. Characters and bombs count as being on the pad when they are its
 * children.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

[ExecuteInEditMode]
public class BomberPad : MonoBehaviour
{
    public enum PadType
    {
        Open = 0,
        Green = 1,
        Gray = 2,
        OpenBlocked = 3,
        None=4
    }
    public GridPoint position;
    public BomberCharacter spawnHere;
    public ObjectSequence padSprite;
    public PadType padType;
    /// <summary>
    /// Starts as None so the first Update always applies the sprite.
    /// </summary>
    private PadType oldType = PadType.None;
    public bool hasFire;

    void Start()
    {
        if (Application.isPlaying)
        {
            Spawn();
        }
        // The name must look like pad_3_5, which gives GridPoint(3, 5); the second and third
        // underscore parts must be integers.
        string[] tokens = this.gameObject.name.Split('_');
        this.position = new GridPoint(int.Parse(tokens[1]), int.Parse(tokens[2]));
    }

    public void Spawn()
    {
        if (spawnHere != null)
        {
            BomberCharacter character = Instantiate(this.spawnHere);
            // The pad must sit two levels below the PadGrid object for this lookup to work.
            character.grid = this.gameObject.transform.parent.parent.gameObject.GetComponent<PadGrid>();
            character.currentPosition = this;
            character.transform.parent = this.gameObject.transform;
            character.transform.localPosition = Vector3.zero;
        }
    }

    public bool canBeDestroyed()
    {
        // Every pad type except Gray can be destroyed.
        return !(padType == BomberPad.PadType.Gray);
    }

    public BomberCharacter[] getCharacters()
    {
        return this.gameObject.GetComponentsInChildren<BomberCharacter>();
    }

    public bool hasBomb()
    {
        return this.gameObject.GetComponentInChildren<BomberBomb>() != null;
    }

    void Update()
    {
        if (oldType != padType)
        {
            oldType = padType;
            // Open and OpenBlocked share sprite index 2; None leaves the sprite unchanged.
            switch (padType)
            {
                case PadType.Open:
                    padSprite.setCurrentChildIndex(2);
                    break;
                case PadType.OpenBlocked:
                    padSprite.setCurrentChildIndex(2);
                    break;
                case PadType.Green:
                    padSprite.setCurrentChildIndex(1);
                    break;
                case PadType.Gray:
                    padSprite.setCurrentChildIndex(0);
                    break;
            }
        }
    }
}
