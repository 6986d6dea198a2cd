/*
 * Picks candy prefabs for a crush board from a semi-random picker that Awake must build before
 * getElement is called.
 */
using EduUtils.GameUtil;
using EduUtils.GameUtil.RandomizerRules;
using System;
using UnityEngine;

[System.Serializable]
public class BrarilinCandyGenerator : ICandyGenerator
{
    public CrushCandyElement[] candiePrefabs;

    public int given;

    Randomizer candyRandom;

    public BrarilinCandyGenerator()
    { }

    public void Awake()
    {
        candyRandom=Randomizer.CreateRandomizer<SemiRandom>(1, candiePrefabs.Length);
    }

    public override CrushCandyElement getElement()
    {
        given++;
        // Subtracting 1 maps the picker's range, set up in Awake as 1 to the prefab count, onto
        // zero-based array indices.
        return candiePrefabs[candyRandom.getRandom()-1];
    }
}
