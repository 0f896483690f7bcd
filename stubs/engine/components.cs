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
        public AudioClip lastoneshot; // stand-in: the clip of the last PlayOneShot (null after Stop)
        public int oneshots;          // stand-in: PlayOneShot calls so far
    }

    public class Animator : Behaviour
    {
        public string lasttrigger; // stand-in: the last trigger set
    }

    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            readonly ParticleSystem ps;
        }
        public struct MinMaxGradient
        {
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Collider2D : Behaviour { } // a box of the transform's world scale at its world position

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var g in Engine.live())
                {
                    if (!g.activeInHierarchy) continue;
                    foreach (var c in g.comps)
                        if (c is Camera cam && !c.destroyed && cam.enabled)
                        {
                            if (g.name == "Main Camera") return cam;
                            if (first == null) first = cam;
                        }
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
