using UnityEngine;

/// <summary>
/// A candy on a match board.
/// </summary>
public abstract class CrushCandyElement : MonoBehaviour
{
    public bool matchable = true;
    public bool isBlocking;
    public int type;

    public abstract void Explode();

    public abstract void Selected();

    public abstract void UnSelected();

    /// <summary>
    /// Called when the candy reaches the bottom; returns true when it leaves the board.
    /// </summary>
    public abstract bool BottomedOut();
}
