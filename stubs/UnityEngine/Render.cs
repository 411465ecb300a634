// Stand-in for the Unity engine's drawing: nothing is drawn and art is a blank placeholder; the
// components keep the values the scripts give them, and Texture2D encodes a real PNG of its pixels.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        internal byte[] pixels = Array.Empty<byte>();

        protected void Blank(int w, int h)
        {
            width = w;
            height = h;
            pixels = new byte[w * h * 4];
        }
    }

    public enum TextureFormat
    {
        ARGB32 = 5,
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The format and mipChain arguments are ignored here: every texture holds four bytes a
        /// pixel with no mipmaps, while Unity allocates by format and builds mip levels when asked.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.ARGB32, bool mipChain = true) { Blank(width, height); }

        /// <summary>Copies the rectangle of RenderTexture.active to (x, y).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var from = RenderTexture.active;
            for (int y = 0; y < (int)source.height && y + destY < height && y < from.height; y++)
                for (int x = 0; x < (int)source.width && x + destX < width && x < from.width; x++)
                    Array.Copy(from.pixels, ((y + (int)source.y) * from.width + x + (int)source.x) * 4, pixels, ((y + destY) * width + x + destX) * 4, 4);
        }

        /// <summary>
        /// Does nothing here; Unity uploads the changed pixels to the graphics card.
        /// </summary>
        public void Apply() { }

        /// <summary>An RGBA PNG of the pixels, rows from the top.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    z.Write(pixels, y * width * 4, width * 4);
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            for (int i = 0; i < 4; i++)
                b[at + i] = (byte)(v >> (24 - 8 * i));
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[data.Length + 12];
            BigEndian(b, 0, (uint)data.Length);
            System.Text.Encoding.ASCII.GetBytes(type).CopyTo(b, 4);
            data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < b.Length - 4; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            BigEndian(b, b.Length - 4, ~crc);
            s.Write(b);
        }
    }

    /// <summary>Blank pixels: nothing renders into it.</summary>
    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth) { Blank(width, height); }
    }

    public class Sprite : Object { }

    /// <summary>
    /// CaptureScreenshot ignores superSize here; Unity multiplies the screenshot's resolution by
    /// it.
    /// </summary>
    public static class ScreenCapture
    {
        /// <summary>Writes a blank PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename, int superSize) =>
            File.WriteAllBytes(filename, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }
    }

    /// <summary>Each renderer owns its materials: Instantiate copies them.</summary>
    public class MeshRenderer : Component
    {
        [field: SerializeField] public Material[] materials { get; set; } = { new Material() };

        public Material material => materials[0];
    }

    public class TextMesh : Component
    {
        [field: SerializeField] public string text { get; set; }
    }

    public class SpriteRenderer : Component
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }

    /// <summary>
    /// main returns any enabled camera here, where Unity takes the first enabled one tagged
    /// MainCamera.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>The first active camera.</summary>
        public static Camera main => Engine.Live().SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

        /// <summary>A plain perspective along +z from the camera, 60° high.</summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            // The offset is taken in world axes, ignoring the camera's rotation; Unity projects
            // through the camera's full transform and its field of view.
            var d = p - transform.position;
            float halfHeight = d.z * (float)Math.Tan(Math.PI / 6), halfWidth = halfHeight * Screen.width / Screen.height;
            return new Vector3(0.5f + d.x / (2 * halfWidth), 0.5f + d.y / (2 * halfHeight), d.z);
        }
    }

    /// <summary>Nothing animates.</summary>
    public class Animator : Behaviour
    {
        public void Play(int stateNameHash) { }
    }

    /// <summary>A burst that plays for a second.</summary>
    public class ParticleSystem : Component
    {
        float playedAt = -1;

        public bool isPlaying => playedAt >= 0 && Time.time - playedAt < 1;

        public void Play() => playedAt = Time.time;

        public void Clear() => playedAt = -1;
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        float a = 1;

        public float alpha { get => a; set => a = Math.Clamp(value, 0, 1); }
    }
}
