/*
 * Links a tile to the partner TileController it must match.
 */
using UnityEngine;

public class TilePair : MonoBehaviour
{
	public TileController tilePair;
}
