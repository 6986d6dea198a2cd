/*
 * Holds references to a fruit's puff effect, whole fruit and halves, and has no logic.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;

public class FruitController : MonoBehaviour
{
    public GameObject puffEffect;
    public GameObject fullFruit;
    public GameObject[] halfFruits;

}
