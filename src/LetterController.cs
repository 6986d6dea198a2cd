/*
 * Holds two public flags about reading and adds no behaviour of its own.
 */
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Interface;
using EduUtils.Sound;

using DG.Tweening;
using EduUtils.Events;

public class LetterController : MonoBehaviour{

    public bool dontChangeReadProperty;
    public bool canBeRead = true;
}
