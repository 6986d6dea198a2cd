/*
 * Level grid of BomberPads that passes human and enemy registrations on through events and answers
 * queries about level state. Enemies are added to a list when they register, and goodPads mark the
 * goal cells that hasGoodChild checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

using EduUtils.Common;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Interface;

/// <summary>
/// Concrete serializable subclass that fixes the generic array to BomberPad.
/// </summary>
[System.Serializable]
public class MDPadArray : MultiDimensionalArray<BomberPad> { public MDPadArray(int size) : base(size) { } };

public class PadGrid : GridRepGenereic<BomberPad, MDPadArray>
{
    public BomberPad[] goodPads;
    public event UnityAction<HumanBomber> HumanRegistered;

    public event UnityAction<BomberEnemy> EnemyRegistered;
    
    private List<BomberEnemy> enemies = new List<BomberEnemy>();

    public void registerHuman(HumanBomber human)
    {
        if (HumanRegistered != null)
        {
            HumanRegistered(human);
        }
    }

    public void registerEnemy(BomberEnemy enemy)
    {
        enemies.Add(enemy);
        if (EnemyRegistered != null)
        {
            EnemyRegistered(enemy);
        }
    }

    /// <summary>
    /// Counts every enemy ever registered, including destroyed ones.
    /// </summary>
    public int getEnemyCount()
    {
        return enemies.Count;
    }

    public bool hasGreenLeft()
    {
        foreach (BomberPad p in this)
        {
            if (p.padType == BomberPad.PadType.Green)
            {
                return true;
            }
        }

        return false;
    }
    
    public bool hasGoodChild()
    {
        foreach (BomberPad p in goodPads)
        {
            BomberCharacter[] children = p.getCharacters();
            foreach (BomberCharacter c in children)
            {
                if (c is HumanBomber)
                {
                    return true;
                }
            }
        }
        
        return false;
    }

    public bool hasEnemiesAlive()
    {
        // Destroyed enemies stay in the list but compare equal to null through Unity's object
        // equality, so they count as dead.
        foreach (BomberEnemy e in this.enemies)
        {
            if (e != null)
                return true;
        }

        return false;
    }
}
