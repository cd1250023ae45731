// Stand-ins for Unity's built-in components and assets (not the engine): Camera, AudioClip,
// AudioSource, Texture2D (keeps bytes, no decoding), SpriteRenderer, colliders (BoxCollider2D with
// the plain overlap rule that Engine uses for OnTriggerEnter2D).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            return transform.position + new Vector3((p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect, (p.y / Screen.height - 0.5f) * 2f * orthographicSize, p.z);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// The body is empty, so no sound plays, unlike Unity, which plays the clip from a
        /// temporary object at that position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public TextureFormat format = TextureFormat.RGBA32;
        byte[] data = new byte[0];

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { this.format = format; }

        public bool LoadImage(byte[] bytes) { data = bytes ?? new byte[0]; return true; }
        /// <summary>
        /// Returns the bytes given to LoadImage unchanged, unlike Unity, which encodes the
        /// texture's pixels as JPEG.
        /// </summary>
        public byte[] EncodeToJPG() { return data; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return System.Math.Abs(a.x - b.x) * 2f < size.x * transform.localScale.x + other.size.x * other.transform.localScale.x
                && System.Math.Abs(a.y - b.y) * 2f < size.y * transform.localScale.y + other.size.y * other.transform.localScale.y;
        }
    }
}
