// Stand-in for Unity's rendering, animation, 2D physics and audio side without a renderer, physics engine or
// sound device: textures with real pixels (PNG/JPG read and JPG written through the StbImage packages), sprites,
// materials, renderers with sorting, the orthographic camera's screen<->world mapping, Canvas, ParticleSystem
// play state, Animator (Play does nothing), Collider2D/BoxCollider2D bounds with Physics2D.OverlapPoint, and audio:
// AudioClip, AudioSource play state (it records what plays) and AudioListener's volume.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode { Bilinear = 1 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum TextureFormat { RGB24 = 3 }
    public enum SpriteMeshType { FullRect = 0, Tight = 1 }

    public abstract class Texture : Object
    {
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public abstract int width { get; }
        public abstract int height { get; }
    }

    public sealed class Texture2D : Texture
    {
        int m_width, m_height;
        Color[] m_pixels;

        public Texture2D(int width, int height)
        {
            m_width = width;
            m_height = height;
            m_pixels = new Color[width * height];
        }

        /// <summary>
        /// The format and mip flag are dropped, so pixels keep exact float colours and alpha;
        /// Unity's RGB24 texture stores 8 bits per channel and reads alpha back as 1.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        public override int width { get { return m_width; } }
        public override int height { get { return m_height; } }

        public Color GetPixel(int x, int y)
        {
            // Out-of-range coordinates are always clamped to the edge here, whatever wrapMode
            // says; Unity repeats them when the wrap mode is Repeat, the default.
            x = Mathf.Clamp(x, 0, m_width - 1);
            y = Mathf.Clamp(y, 0, m_height - 1);
            return m_pixels[y * m_width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_width && y < m_height) m_pixels[y * m_width + x] = color;
        }

        public Color[] GetPixels() { return (Color[])m_pixels.Clone(); }
        public void SetPixels(Color[] colors) { Array.Copy(colors, m_pixels, Math.Min(colors.Length, m_pixels.Length)); }
        public void Apply() { }

        /// <summary>There is no rendered screen: the pixels read are blank (black).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
        }

        /// <summary>Decodes PNG or JPG bytes; rows are stored bottom-up as in Unity.</summary>
        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult image;
            try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            m_width = image.Width;
            m_height = image.Height;
            m_pixels = new Color[m_width * m_height];
            for (int y = 0; y < m_height; y++)
                for (int x = 0; x < m_width; x++)
                {
                    int i = ((m_height - 1 - y) * m_width + x) * 4;
                    m_pixels[y * m_width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
                }
            return true;
        }
    }

    public static class ImageConversion
    {
        public static byte[] EncodeToJPG(this Texture2D tex, int quality)
        {
            int width = tex.width, height = tex.height;
            Color[] pixels = tex.GetPixels();
            var data = new byte[width * height * 3];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 3;
                    data[i] = (byte)(Mathf.Clamp01(c.r) * 255);
                    data[i + 1] = (byte)(Mathf.Clamp01(c.g) * 255);
                    data[i + 2] = (byte)(Mathf.Clamp01(c.b) * 255);
                }
            using (var stream = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WriteJpg(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream, quality);
                return stream.ToArray();
            }
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>In pixels from the rect's bottom-left corner, as in Unity.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public bool packed { get { return false; } }

        internal Bounds bounds
        {
            get
            {
                var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
                var center = new Vector3(rect.width / 2 - pivot.x, rect.height / 2 - pivot.y, 0) / pixelsPerUnit;
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                name = texture ? texture.name : ""
            };
        }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material material { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        public Bounds bounds
        {
            get
            {
                if (!sprite) return new Bounds(transform.position, Vector3.zero);
                Bounds b = sprite.bounds;
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(b.center), new Vector3(Math.Abs(b.size.x * s.x), Math.Abs(b.size.y * s.y), 0));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// Every camera is orthographic with this fixed size and no rotation, with no settable
        /// orthographicSize as in Unity; on a 768-pixel-high screen one pixel spans 10/768 world
        /// units.
        /// </summary>
        const float OrthographicSize = 5f;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
        }

        float UnitsPerPixel { get { return 2f * OrthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * UnitsPerPixel, c.y + (position.y - Screen.height / 2f) * UnitsPerPixel, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / UnitsPerPixel + Screen.width / 2f, (position.y - c.y) / UnitsPerPixel + Screen.height / 2f, position.z - c.z);
        }
    }

    public sealed class Canvas : Behaviour
    {
        public float planeDistance { get; set; } = 100f;
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Once played, the system reports playing for good, with no duration or Stop, whereas a
        /// non-looping Unity system stops by itself.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    public abstract class Collider2D : Behaviour
    {
        public abstract Bounds bounds { get; }
        public bool OverlapPoint(Vector2 point) { return bounds.Contains(point); }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                // The box is centred on the transform and ignores rotation, while Unity's collider
                // also applies its offset and rotation.
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public class Physics2D
    {
        /// <summary>The enabled collider on an active object under the point with the lowest Z, as in Unity;
        /// at equal Z the one drawn on top.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Object.FindObjectsOfType<Collider2D>()
                .Where(c => c.enabled && c.OverlapPoint(point))
                .Reverse()
                .OrderBy(c => c.transform.position.z)
                .ThenByDescending(c => c.GetComponent<Renderer>() ? c.GetComponent<Renderer>().sortingOrder : 0)
                .FirstOrDefault();
        }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second, so a non-looping source reports isPlaying for one unscaled
        /// second after Play; Unity takes the length from the audio data.
        /// </summary>
        internal float length { get; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        float m_startedAt;
        bool m_playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>
        /// playOnAwake is only stored: this source never starts its clip when its object wakes,
        /// unlike Unity's.
        /// </summary>
        public bool playOnAwake { get; set; } = true;
        /// <summary>Every clip this source was asked to play, in order (there is no sound device).</summary>
        public readonly System.Collections.Generic.List<AudioClip> played = new System.Collections.Generic.List<AudioClip>();

        public bool isPlaying { get { return m_playing && clip && (loop || Time.unscaledTime - m_startedAt < clip.length); } }

        public void Play()
        {
            m_playing = true;
            m_startedAt = Time.unscaledTime;
            played.Add(clip);
        }

        public void Stop() { m_playing = false; }

        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
