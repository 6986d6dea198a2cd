// Stand-in for the 2DxFX asset's _2dxFX_GrayScale: while this behaviour is enabled its sprite is shown
// grey. The real effect works through the material, not SpriteRenderer.color, so here the grey look is
// just the behaviour's enabled flag and the renderer's colour is left alone.
using UnityEngine;

public class _2dxFX_GrayScale : MonoBehaviour
{
}
