// Stand-in for Unity's 2D rendering, physics, camera and audio components: not Unity's code. Nothing
// is drawn; bounds are worked out from positions and sizes, and sounds are written as lines.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A named blank placeholder for a picture, with the size it covers in world units.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            this.size = size;
        }

        public Vector2 size { get; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        public int sortingOrder { get; set; }

        public Color color { get; set; } = Color.white;

        /// <summary>
        /// Centred on the object, sized by the sprite's size times the object's scale.
        /// </summary>
        public Bounds bounds => Box(transform, sprite == null ? new Vector2(0f, 0f) : sprite.size);

        internal static Bounds Box(Transform t, Vector2 size)
        {
            return new Bounds(t.position, new Vector3(size.x * t.localScale.x, size.y * t.localScale.y, 0f));
        }
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        public Bounds bounds => SpriteRenderer.Box(transform, size);
    }

    public static class Screen
    {
        public static int width => 1920;

        public static int height => 1280;
    }

    /// <summary>
    /// An orthographic camera looking down the z axis.
    /// </summary>
    public class Camera : Component
    {
        public float aspect { get; set; } = (float)Screen.width / Screen.height;

        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// The first active camera.
        /// </summary>
        public static Camera main => Engine.FindLive<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * Screen.width, ((p.y - c.y) / orthographicSize + 1f) / 2f * Screen.height, p.z - c.z);
        }
    }

    /// <summary>
    /// A named blank placeholder for a sound.
    /// </summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Plays nothing: each sound started, paused or resumed is written as a line.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool playOnAwake { get; set; }

        public bool isPlaying { get; private set; }

        bool paused;

        internal override void OnAwake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Say($"sound: {clip?.name} (volume {volume})");
        }

        public void Play()
        {
            isPlaying = true;
            paused = false;
            Engine.Say($"music playing: {clip?.name} (volume {volume})");
        }

        public void Pause()
        {
            if (isPlaying)
            {
                isPlaying = false;
                paused = true;
                Engine.Say($"music paused: {clip?.name}");
            }
        }

        public void UnPause()
        {
            if (paused)
            {
                paused = false;
                isPlaying = true;
                Engine.Say($"music resumed: {clip?.name}");
            }
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 position { get; set; }
    }

    /// <summary>
    /// One finger at most. The example hands in the touch of the next frame, which lasts that frame.
    /// </summary>
    public static class Input
    {
        static Touch? touch;

        public static int touchCount => touch.HasValue ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            if (index != 0 || !touch.HasValue)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            return touch.Value;
        }

        /// <summary>
        /// Sets the touch that the next frame reads: its phase and screen position in pixels.
        /// </summary>
        public static void SetTouch(TouchPhase phase, Vector2 screenPosition)
        {
            touch = new Touch { phase = phase, position = screenPosition };
        }

        internal static void EndFrame()
        {
            touch = null;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Engine.Say("url opened: " + url);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene before the next frame; the objects of the scene before go, except those
        /// kept by DontDestroyOnLoad. An unknown name throws.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}
