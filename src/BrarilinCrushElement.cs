/*
 * A board candy that explodes, shakes while selected, and flies away when it reaches the bottom.
 * On Explode it hides its sprite and starts an explosion animation. When it bottoms out with a
 * high enough type, it leaves its parent, follows a fixed path while shrinking, and then destroys
 * itself. Awake caches the SpriteRenderer that Explode hides, so Awake has to run before any
 * Explode. Selected and UnSelected share the two shake tweens: Selected starts them looping and
 * UnSelected rewinds and kills them.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.GameUtil.RandomizerRules;
using EduUtils.Visual;

public class BrarilinCrushElement : CrushCandyElement
{
    public GameObject explosionObject; //the empty spot for the explosion animation

    public Animator explosionAnimation; //the animator for the explosion animation

    public ExplosionEvent explosionEvent; //not used

    SpriteRenderer sRenderer; //sprite mesh

    Tweener shakePosition; //dotween doshakepositin

    Tweener shakeRotation; //dotween shakerotation

    public BrarilinCrushElement()
    { }

    void Awake()
    {
        sRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    public override void Explode()
    {
        // The exploding candy can no longer be matched and blocks its cell while the explosion
        // object takes the sprite's place on screen.
        matchable = false;
        isBlocking = true;
        sRenderer.enabled = false;
        explosionObject.SetActive(true);
        explosionAnimation.enabled = true;
    }

    public override void Selected()
    {
        // Both tweens loop forever (-1), so they run until UnSelected kills them. Position shakes
        // 0.08 units vertically over 0.5 s and rotation shakes 10 degrees around Z over 0.2 s.
        shakePosition=transform.DOShakePosition(0.5f, new Vector3(0,0.08f,0), 1, 200, false, true).SetEase(Ease.Linear).SetLoops(-1);
        shakeRotation=transform.DOShakeRotation(0.2f, new Vector3(0, 0, 10), 1, 200).SetEase(Ease.Linear).SetLoops(-1);
    }

    public override void UnSelected()
    {
        if(shakePosition!=null)
        {
            // Goto(0) moves the tween back to its starting point before it is killed.
            shakePosition.Goto(0);
            shakePosition.Kill(true);
        }
        if (shakeRotation != null)
        {
            shakeRotation.Goto(0);
            shakeRotation.Kill(true);
        }
        // Clearing both lets a repeated UnSelected skip the kills and leaves Selected to create
        // new tweens.
        shakePosition = null;
        shakeRotation = null;
    }

    public override bool BottomedOut()
    {
        // Only types above 4 fly away. For those the method returns true and the object destroys
        // itself when the path ends; other types return false and nothing changes.
        if (type > 4)
        {
            Vector3 []up = new Vector3[]
            {
                new Vector3(-0.7458082f,-4.819166f,0),
                new Vector3(-4.991108f,-5.028747f,0),
                new Vector3(-7.89f,-3.87f,0)
            };
            Vector3[] down = new Vector3[]
            {
                new Vector3(-0.7458082f,-4.819166f,0),
                new Vector3(-4.991108f,-5.028747f,0),
                new Vector3(-7.89f,-3.87f,0)
            };
            Vector3[] left = new Vector3[]
            {
                new Vector3(-0.7458082f,-4.819166f,0),
                new Vector3(-4.991108f,-5.028747f,0),
                new Vector3(-7.89f,-3.87f,0)
            };
            Vector3[] right= new Vector3[]
            {
                new Vector3(-0.7458082f,-4.819166f,0),
                new Vector3(-4.991108f,-5.028747f,0),
                new Vector3(-7.89f,-3.87f,0)
            };
            Vector3[] leftUp = new Vector3[]
            {
                new Vector3(-0.7458082f,-4.819166f,0),
                new Vector3(-4.991108f,-5.028747f,0),
                new Vector3(-7.89f,-3.87f,0)
            };
            Vector3[] leftDown= new Vector3[]
            {
                new Vector3(-0.7458082f,-4.819166f,0),
                new Vector3(-4.991108f,-5.028747f,0),
                new Vector3(-7.89f,-3.87f,0)
            };
            Vector3[] rightUp = new Vector3[]
            {
                new Vector3(-0.7458082f,-4.819166f,0),
                new Vector3(-4.991108f,-5.028747f,0),
                new Vector3(-7.89f,-3.87f,0)
            };
            Vector3[] rightDown= new Vector3[]
            {
                new Vector3(-0.7458082f,-4.819166f,0),
                new Vector3(-4.991108f,-5.028747f,0),
                new Vector3(-7.89f,-3.87f,0)
            };
            // The index is type - 4: type 5 takes index 1 (down) and type 6 takes index 2 (left).
            // All eight arrays hold the same three points, so every such type follows the same
            // route.
            Vector3[][] paths = new Vector3[][]
            {
                up,
                down,
                left,
                right,
                leftUp,
                leftDown,
                rightUp,
                rightDown
            };
            // Detaching means a later move of the board no longer carries the candy along with it.
            transform.parent = null;
            transform.DOMove(new Vector3(0, -3.65f), 0.7f);
            transform.DOPath(paths[type - 4], 2f, PathType.CatmullRom, PathMode.TopDown2D)
                .OnComplete(doneMove);
            // Shrinks to nothing over the same 2 s as the path, so the candy is gone from sight as
            // it arrives.
            transform.DOScale(Vector3.zero, 2).SetEase(Ease.Linear);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Called from the path's OnComplete; destroying the GameObject removes this element for good.
    /// </summary>
    void doneMove()
    {
        Destroy(gameObject);
    }
}
