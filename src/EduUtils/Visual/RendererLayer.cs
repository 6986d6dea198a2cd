using UnityEngine;

namespace EduUtils.Visual
{
    [ExecuteInEditMode]
    public class RendererLayer : MonoBehaviour
    {

        public string sortingLayer;

        // Function returns the game object's renderer component
        Renderer getMeshRenderer()
        {
            return gameObject.GetComponent<Renderer>();
        }

        void Update()
        {
            // An empty sortingLayer leaves the renderer's layer untouched. A Renderer must be on
            // the object.
            if (getMeshRenderer().sortingLayerName != sortingLayer && sortingLayer != string.Empty)
                getMeshRenderer().sortingLayerName = sortingLayer;
        }
    }
}
