// Stand-in for the Unity engine's assets: Texture, Texture2D (StbImageSharp/StbImageWriteSharp), Sprite, TextAsset, RenderTexture and WebCamTexture as fixed frames (no engine on this machine).
using System;
using System.IO;
using System.Text;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int w, h;
        public virtual int width => w;
        public virtual int height => h;
    }

    /// <summary>Pixels are stored row by row, row 0 at the bottom, as Unity does.</summary>
    public class Texture2D : Texture
    {
        Color32[] px;
        TextureFormat fmt;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            w = width; h = height; fmt = textureFormat;
            px = new Color32[w * h];
            if (fmt == TextureFormat.RGB24) for (int i = 0; i < px.Length; i++) px[i].a = 255;
        }
        public TextureFormat format => fmt;

        internal static Texture2D FromFile(string path)
        {
            var t = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(path) };
            t.LoadImage(File.ReadAllBytes(path));
            return t;
        }

        Color32 Fix(Color32 c) { if (fmt == TextureFormat.RGB24) c.a = 255; return c; }
        public Color32[] GetPixels32() => (Color32[])px.Clone();
        public Color[] GetPixels() => Array.ConvertAll(px, c => (Color)c);
        public void SetPixels32(Color32[] colors) { Check(colors.Length); for (int i = 0; i < px.Length; i++) px[i] = Fix(colors[i]); }
        public void SetPixels(Color[] colors) { Check(colors.Length); for (int i = 0; i < px.Length; i++) px[i] = Fix(colors[i]); }
        void Check(int n) { if (n != px.Length) throw new UnityException("Texture has " + px.Length + " pixels, array has " + n); }
        public Color GetPixel(int x, int y) => px[Math.Clamp(y, 0, h - 1) * w + Math.Clamp(x, 0, w - 1)];
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) px[y * w + x] = Fix(color); }
        /// <summary>
        /// Does nothing in this stub because the pixels are read straight from px; Unity uploads
        /// the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
        public bool Resize(int width, int height) { w = width; h = height; px = new Color32[w * h]; return true; }

        /// <summary>Decodes PNG/JPG bytes (RGBA) and takes the image's size.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                var img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                w = img.Width; h = img.Height; px = new Color32[w * h];
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        int s = ((h - 1 - y) * w + x) * 4;
                        px[y * w + x] = Fix(new Color32(img.Data[s], img.Data[s + 1], img.Data[s + 2], img.Data[s + 3]));
                    }
                return true;
            }
            catch (Exception) { return false; }
        }

        public byte[] EncodeToPNG()
        {
            var data = new byte[w * h * 4];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    var c = px[y * w + x]; int d = ((h - 1 - y) * w + x) * 4;
                    data[d] = c.r; data[d + 1] = c.g; data[d + 2] = c.b; data[d + 3] = c.a;
                }
            using var ms = new MemoryStream();
            new ImageWriter().WritePng(data, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
            return ms.ToArray();
        }

        /// <summary>Copies a block of RenderTexture.active into this texture at (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var rt = RenderTexture.active;
            if (rt == null) throw new UnityException("ReadPixels needs RenderTexture.active (no screen in this stand-in)");
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx < rt.width && sy < rt.height && dx < w && dy < h && sx >= 0 && sy >= 0 && dx >= 0 && dy >= 0)
                        px[dy * w + dx] = Fix(rt.Pixel(sx, sy));
                }
        }
    }

    public class Sprite : Object
    {
        Texture2D tex;
        internal Sprite(Texture2D texture, string name) { tex = texture; this.name = name; }
        public Texture2D texture => tex;
        public Rect rect => new Rect(0, 0, tex.width, tex.height);
        /// <summary>
        /// The rect and pivot are ignored in this stub, so the sprite always covers the whole
        /// texture; Unity takes the given region and pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite(texture, texture.name);
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public byte[] bytes => data;
        public string text { get { using var r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true); return r.ReadToEnd(); } }
        public override string ToString() => text;
    }

    /// <summary>Stands in for the renderer: a fixed frame with a deterministic gradient.</summary>
    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        /// <summary>
        /// The depth argument is ignored in this stub; Unity allocates a depth buffer of that many
        /// bits.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { w = width; h = height; name = "RenderTexture"; }
        internal Color32 Pixel(int x, int y) => new Color32((byte)(x * 255 / Math.Max(1, w - 1)), (byte)(y * 255 / Math.Max(1, h - 1)), 128, 255);
    }

    public struct WebCamDevice { }

    /// <summary>Stands in for the camera: a 64x48 frame with a deterministic gradient.</summary>
    public class WebCamTexture : Texture
    {
        bool playing;
        public WebCamTexture() { w = 64; h = 48; name = "WebCamTexture"; }
        /// <summary>The one stand-in camera.</summary>
        public static WebCamDevice[] devices => new WebCamDevice[1];
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public Color32[] GetPixels32()
        {
            var a = new Color32[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++) a[y * w + x] = new Color32((byte)(x * 4), (byte)(y * 5), (byte)((x + y) * 2), 255);
            return a;
        }
        public Color[] GetPixels() => Array.ConvertAll(GetPixels32(), c => (Color)c);
    }
}
