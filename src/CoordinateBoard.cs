/*
 * Holds one board's port digits, question types and expected answers.
 */
using UnityEngine;

public class CoordinateBoard : MonoBehaviour
{
    public string boardName;
    public int[] numbers;
    public int[] qTypes;
    public int[] answers;
}
