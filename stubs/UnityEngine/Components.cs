// Stand-in for the Unity engine's built-in components: Camera (viewport rect, orthographic
// WorldToScreenPoint on a fixed 1920x1080 screen), AudioSource (plays a clip for its length),
// colliders (a contact comes from the host input or a test; CharacterController.Move moves the
// transform), SpriteRenderer, and the blank placeholders for missing art: AudioClip, Texture2D, Sprite.
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor = Color.black;
        public float orthographicSize = 5.4f;
        /// <summary>The viewport, as fractions of the screen.</summary>
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Rect px = pixelRect;
            Vector3 c = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * px.width / px.height;
            return new Vector3(px.x + ((p.x - c.x) / halfW * 0.5f + 0.5f) * px.width, px.y + ((p.y - c.y) / halfH * 0.5f + 0.5f) * px.height, p.z - c.z);
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        float m_time;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; m_time = 0; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        internal override void tick(float dt)
        {
            if (!isPlaying || loop) return;
            m_time += dt;
            if (m_time >= clip.length) isPlaying = false;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) { transform.position = transform.position + motion; }
    }

    public class Collision { }

    public class Texture2D : Object { }

    public class Sprite : Object
    {
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect, name = texture.name }; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
