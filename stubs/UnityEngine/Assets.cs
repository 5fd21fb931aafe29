// Stand-ins for Unity's asset types. Art is not rendered: a texture, clip or material is a blank placeholder
// that holds only its name and the sizes and values the code sets or reads.
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] _bytes;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(byte[] bytes) { _bytes = bytes; }
        public byte[] bytes { get { return _bytes; } }
        public string text
        {
            get
            {
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        internal int _width = 1, _height = 1;
        public virtual int width { get { return _width; } set { _width = value; } }
        public virtual int height { get { return _height; } set { _height = value; } }
        public Vector2 texelSize { get { return new Vector2(1f / width, 1f / height); } }
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
        public int anisoLevel;
    }

    public class Texture2D : Texture
    {
        public TextureFormat format = TextureFormat.RGBA32;
        public Texture2D() { }
        public Texture2D(int width, int height) { _width = width; _height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
        /// <summary>Reads the size from a PNG or JPEG header; the pixels are not kept.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 0x50)
            {
                _width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                _height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 8 < data.Length;)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        _height = (data[i + 5] << 8) | data[i + 6];
                        _width = (data[i + 7] << 8) | data[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
                return true;
            }
            return false;
        }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        /// <summary>
        /// SetPixel and SetPixels drop their colours and GetPixel always gives Color.clear, unlike
        /// Unity, which stores pixels and reads them back.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { }
        public Color GetPixel(int x, int y) { return Color.clear; }
        public Color[] GetPixels() { return new Color[_width * _height]; }
        public void SetPixels(Color[] colors) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public bool Resize(int width, int height) { _width = width; _height = height; return true; }
        /// <summary>A blank PNG of the texture's size.</summary>
        public byte[] EncodeToPNG() { return Png.Blank(_width, _height); }
        /// <summary>
        /// This gives the same blank PNG as EncodeToPNG, unlike Unity, which encodes a JPEG.
        /// </summary>
        public byte[] EncodeToJPG() { return EncodeToPNG(); }
        public byte[] EncodeToJPG(int quality) { return EncodeToPNG(); }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { _width = width; _height = height; }
        public static RenderTexture active;
        public bool Create() { return true; }
        public void Release() { }
    }

    public class AudioClip : Object
    {
        public float length;
        public int samples;
        public int channels = 1;
        public int frequency = 44100;
        public bool isReadyToPlay = true;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, unlike Unity, whose Find gives null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = Vector2.one;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// This copies only the shader, main texture and colour, and leaves offset and scale at
        /// their defaults, unlike Unity, which copies every property.
        /// </summary>
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; }
        /// <summary>
        /// The property name is ignored, so every name sets and reads the one main texture, unlike
        /// Unity, which keeps a texture per property.
        /// </summary>
        public void SetTexture(string propertyName, Texture texture) { mainTexture = texture; }
        public Texture GetTexture(string propertyName) { return mainTexture; }
        public void SetColor(string propertyName, Color c) { color = c; }
        public Color GetColor(string propertyName) { return color; }
        public void SetFloat(string propertyName, float value) { }
    }

    public class Font : Object { }
    public class Mesh : Object { }

    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34 }

    static class Png
    {
        // the PNG signature and the size fields of its header, enough for LoadImage to read the size back
        internal static byte[] Blank(int w, int h)
        {
            byte[] b = new byte[24];
            new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52 }.CopyTo(b, 0);
            for (int i = 0; i < 4; i++) { b[16 + i] = (byte)(w >> (24 - 8 * i)); b[20 + i] = (byte)(h >> (24 - 8 * i)); }
            return b;
        }
    }
}
