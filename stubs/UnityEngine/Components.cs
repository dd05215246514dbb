// Stand-in for Unity (UnityEngine): plain replacements of the engine components that the game's
// scripts use. Nothing is drawn or played: renderers keep their flags and colours, the camera
// keeps its projection so that screen and world points convert, colliders answer Physics2D.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public float characterSize = 1;
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>A box of size times the object's scale, centred on the object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 point)
        {
            Vector3 centre = transform.position;
            Vector3 scale = transform.lossyScale;
            return System.Math.Abs(point.x - centre.x) <= System.Math.Abs(size.x * scale.x) / 2
                && System.Math.Abs(point.y - centre.y) <= System.Math.Abs(size.y * scale.y) / 2;
        }
    }

    /// <summary>Plays nothing: its clip has no length, so a script that waits for it goes on at the next frame.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip = new AudioClip();

        public void Play() { }
    }

    /// <summary>An orthographic camera looking down the z axis, its height 2 * orthographicSize.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor = Color.black;

        public static Camera main { get { GameObject tagged = GameObject.FindWithTag("MainCamera"); return tagged == null ? null : tagged.GetComponent<Camera>(); } }

        private float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Vector3 c = transform.position;
            return new Vector3((world.x - c.x) / (2 * HalfWidth) + 0.5f, (world.y - c.y) / (2 * orthographicSize) + 0.5f, world.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (viewport.x - 0.5f) * 2 * HalfWidth, c.y + (viewport.y - 0.5f) * 2 * orthographicSize, c.z + viewport.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            return ViewportToWorldPoint(new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 v = WorldToViewportPoint(world);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }
}
