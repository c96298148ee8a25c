// Stand-in for the Unity engine's camera, textures, sprites, trails, canvas group, UI vertex and audio.
// Nothing is drawn; audio that plays prints a line with the clip's name.
using System;
using System.Linq;

namespace UnityEngine
{
    // An unrotated camera looking along +z.
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                return EngineLoop.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
            }
        }

        float Aspect { get { return (float)Screen.width / Screen.height; } }

        float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            float depth = p.z - c.z, h = HalfHeight(depth);
            return new Vector3((p.x - c.x) / (2 * h * Aspect) + 0.5f, (p.y - c.y) / (2 * h) + 0.5f, depth);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var c = transform.position;
            float h = HalfHeight(v.z);
            return new Vector3(c.x + (v.x - 0.5f) * 2 * h * Aspect, c.y + (v.y - 0.5f) * 2 * h, c.z + v.z);
        }

        public void Render() { }
    }

    public enum TextureFormat { RGB24 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        // The image stays blank: nothing is rendered.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class TrailRenderer : Component
    {
        public void Clear() { }
    }

    public class CanvasGroup : Behaviour { }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    public class AudioClip : Object { }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool playOnAwake = true;
        public float volume = 1;

        public void Play() { Sound(clip); }

        public void PlayOneShot(AudioClip clip) { Sound(clip); }

        void Sound(AudioClip c)
        {
            if (c && !mute && AudioListener.volume > 0) Console.WriteLine("Sound: " + c.name);
        }
    }
}
