// Stand-in for Unity Standard Assets' ScreenOverlay image effect (UnityStandardAssets.ImageEffects):
// only its intensity, which the game tweens; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ScreenOverlay : MonoBehaviour
    {
        public float intensity = 1f;
    }
}
