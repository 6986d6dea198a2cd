/*
 * Each frame, in the editor as well as in play, copies sortingLayer onto the renderer's sorting
 * layer name.
 */
using UnityEngine;

namespace EduUtils.Visual
{
    [ExecuteInEditMode]
    public class RendererLayer : MonoBehaviour
    {

        public string sortingLayer;

        // Function returns the game object's renderer component
        Renderer getRenderer()
        {
            return gameObject.GetComponent<Renderer>();
        }

        void Update()
        {
            // An empty sortingLayer leaves the renderer's own layer untouched.
            if (getRenderer().sortingLayerName != sortingLayer && sortingLayer != string.Empty)
                getRenderer().sortingLayerName = sortingLayer;
        }
    }
}
