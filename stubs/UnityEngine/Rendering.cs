// Stand-in for Unity's camera and renderers (Camera, Renderer, SpriteRenderer, Sprite) and for
// UnityEngine.UI.Image. Nothing is drawn: a renderer is visible when it lies in a camera's view.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Fixed at 1024 by 768, unlike Unity, where these are per-camera properties.
        /// </summary>
        public const int pixelWidth = 1024, pixelHeight = 768;
        public float orthographicSize = 5;

        /// <summary>
        /// Any enabled camera on an active object qualifies, where Unity also requires the
        /// MainCamera tag.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Player.objects)
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled && go.activeInHierarchy)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        float HalfWidth { get { return orthographicSize * pixelWidth / pixelHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / pixelWidth * 2 - 1) * HalfWidth, c.y + (p.y / pixelHeight * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * pixelWidth, ((p.y - c.y) / orthographicSize + 1) / 2 * pixelHeight, p.z - c.z);
        }

        internal bool Sees(Bounds b)
        {
            Vector3 c = transform.position;
            return b.max.x > c.x - HalfWidth && b.min.x < c.x + HalfWidth && b.max.y > c.y - orthographicSize && b.min.y < c.y + orthographicSize;
        }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        [SerializeField]
        internal bool isEnabled = true;
        public string sortingLayerName = "Default";

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public Bounds bounds
        {
            // A box sized by world scale around the position, where Unity measures the sprite or
            // mesh.
            get { return new Bounds(transform.position, transform.lossyScale); }
        }

        public bool isVisible
        {
            get
            {
                return enabled && gameObject.activeInHierarchy && Player.objects.Any(go =>
                    go.activeInHierarchy && go.GetComponent<Camera>() != null && go.GetComponent<Camera>().enabled && go.GetComponent<Camera>().Sees(bounds));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}
