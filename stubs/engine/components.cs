// Stands in for Unity's built-in components and assets (audio, animator, sprites, particles, canvas, camera, 2D collider) and the UnityEngine.Audio/UIElements placeholders.
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { public Vector2 size = new Vector2(100, 100); } // stand-in: pixel size used by Image.SetNativeSize
    public class Material : Object { }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public AudioClip lastoneshot; // stand-in: the clip of the last PlayOneShot (null after Stop)
        public void PlayOneShot(AudioClip clip) { lastoneshot = clip; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; lastoneshot = null; }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>(); // stand-in: the triggers set so far
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public Sprite sprite { get; set; }
    }

    public class ParticleSystem : Component
    {
        internal Color startcolor = new Color(1, 1, 1, 1);
        public MainModule main => new MainModule(this);
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get => ps.startcolor; set => ps.startcolor = value.color; }
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public class Collider2D : Behaviour { } // a box of the transform's world scale at its world position

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var cam in FindObjectsOfType<Camera>())
                    if (cam.enabled)
                    {
                        if (cam.name == "Main Camera") return cam;
                        if (first == null) first = cam;
                    }
                return first;
            }
        }
        // The screen (1920x1080 pixels) maps onto the orthographic view around the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3(c.x + (p.x / Engine.screenwidth - 0.5f) * 2f * w, c.y + (p.y / Engine.screenheight - 0.5f) * 2f * h, c.z + p.z);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine.UIElements
{
    public class VisualElement { }
}
