/*
 * Grid position, layer, assigned symbol type and click state of one tile.
 */
using UnityEngine;

public class TileController : MonoBehaviour
{
	public int x;
	public int y;
	public int layer;
	[ReadOnly]
	public int symbol;
	public bool clickable=true;
}
