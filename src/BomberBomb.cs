/*
 * Waits explodeDelay seconds after Start, then sends flame out to at most length pads in each of
 * four grid directions. It kills characters on those pads and on the bomb's own pad, and later
 * cleans up. Explode builds one pad list per direction in the order up, down, left, right, which
 * is the same order as the flames array, so index i links a list to its emitter. doFinalize then
 * hides the sprite and raises BombDone. It then turns reached Green pads into Open pads, clears
 * hasFire on every reached pad and destroys the bomb.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using EduUtils.Visual;
using DG.Tweening;

public class BomberBomb : MonoBehaviour
{
    public event UnityAction ExplodeSound;
    public event UnityAction BombDone;
    public ParticleSystem explosionEmitter;
    public ParticleSystem flameUp;
    public ParticleSystem flameDown;
    public ParticleSystem flameLeft;
    public ParticleSystem flameRight;
    public GameObject bombSprite;
    
    public PadGrid grid;
    public BomberPad currentParent;

    /// <summary>
    /// Maximum number of pads the flame covers in one direction, counted from the pad next to the
    /// bomb.
    /// </summary>
    public int length = 3;
    public float burnDelay = 0.4f;
    /// <summary>
    /// All delays are in seconds. With the defaults the sprite hides 0.2 s after the blast, fire
    /// clears 0.4 s after that, and the object is destroyed 0.6 s later.
    /// </summary>
    public float hideBombDelay = 0.2f;
    public float destroyDelay = 0.6f;
    public float explodeDelay = 3f;

    void Start()
    {
        StartCoroutine(delayExplosion());
    }
    IEnumerator delayExplosion()
    {
        yield return new WaitForSeconds(explodeDelay);
        this.Explode();
    }
    void Explode()
    {
        if(ExplodeSound != null)
        {
            ExplodeSound();
        }
        ParticleSystem[] flames = new ParticleSystem[] { flameUp, flameDown, flameLeft, flameRight};
        
        List<List<BomberPad>> flameList = new List<List<BomberPad>>();

        flameList.Add(getFlameLength(grid.getAbove));
        flameList.Add(getFlameLength(grid.getBelow));
        flameList.Add(getFlameLength(grid.getToLeft));
        flameList.Add(getFlameLength(grid.getToRight));

        for (int i = 0; i < flameList.Count; i++)
        {
            if (flameList[i].Count == 0)
            {
                // Particle modules are accessors, so writing through this local copy changes the
                // system itself. A direction with no reachable pad still gets its emitter
                // activated below, but with emission off.
                ParticleSystem.EmissionModule em = flames[i].emission;
                em.enabled = false;
            }
            else
            {
                ParticleSystem.MainModule main = flames[i].main;
                // Flame speed grows with reach: three pads give a start speed of 6, and one pad
                // gives 2.
                main.startSpeed = 2 * flameList[i].Count;
            }
            flames[i].gameObject.SetActive(true);
        }

        foreach(List<BomberPad> flamePads in flameList)
        {
            foreach (BomberPad pad in flamePads)
            {
                BomberCharacter[] characters = pad.getCharacters();
                // hasFire is set on every reached pad before its characters are killed, and
                // doFinalize clears it after burnDelay.
                pad.hasFire = true;
                if (characters.Length > 0)
                {
                    foreach (BomberCharacter c in characters)
                    {
                        c.Kill();
                    }
                }
            }
        }
        
        // The bomb's own pad is never in the direction lists, so characters standing on it are
        // killed here.
        if (currentParent.getCharacters().Length > 0)
        {
            foreach (BomberCharacter c in currentParent.getCharacters())
            {
                c.Kill();
            }
        }
        
        StartCoroutine(doFinalize(flameList));
        explosionEmitter.gameObject.SetActive(true);
       
    }
    IEnumerator doFinalize(List<List<BomberPad>> flames)
    {
        yield return new WaitForSeconds(hideBombDelay);
        bombSprite.SetActive(false);
        if(BombDone != null)
        {
            BombDone();
        }
        yield return new WaitForSeconds(burnDelay);
        foreach(List<BomberPad> flamePads in flames)
        {
            foreach (BomberPad pad in flamePads)
            {
                // A Green pad can only be the last entry of its list, because getFlameLength stops
                // there.
                if(pad.padType == BomberPad.PadType.Green)
                {
                    pad.padType = BomberPad.PadType.Open;
                }
            }
        }
        foreach (List<BomberPad> flamePads in flames)
        {
            foreach (BomberPad pad in flamePads)
            {
                pad.hasFire = false;
            }
        }
        yield return new WaitForSeconds(destroyDelay);
        Destroy(this.gameObject);
    }
    List<BomberPad> getFlameLength(DirectionDelegate directionGetter)
    {
        List<BomberPad> ret = new List<BomberPad>();
        BomberPad lastGood = currentParent;
        for (int i = 0; i < length; i++)
        {
            lastGood = directionGetter(lastGood);
            if(lastGood != null)
            {
                // A Gray pad stops the flame before it is added, while a Green pad is added and
                // then stops it. With length 3 and pads Open, Green, Open in a row, the list is
                // Open, Green.
                if (lastGood.padType != BomberPad.PadType.Gray)
                {
                    ret.Add(lastGood);
                    if (lastGood.padType == BomberPad.PadType.Green)
                        return ret;
                }
                else
                    return ret;
            }
               
        }

        return ret;
    }

    /// <summary>
    /// Explode passes the grid's four neighbour getters through this signature.
    /// </summary>
    delegate BomberPad DirectionDelegate(BomberPad pad);
}
