// Stand-in for the Unity engine's rendering types (Shader, Material, Renderer, MeshRenderer,
// SpriteRenderer, TrailRenderer, TextMesh, Texture, Texture2D, Sprite): nothing is drawn; they keep
// their properties. The screen is blank: ReadPixels reads opaque black, EncodeToPNG writes a real PNG.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Any name gives a new shader here, unlike Unity, where Shader.Find returns null for a
            // name it does not know.
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Props;
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
            m_Props = new Dictionary<string, object> { ["_Color"] = Color.white };
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_Props = new Dictionary<string, object>(source.m_Props);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        private T Get<T>(string name)
        {
            return m_Props.TryGetValue(name, out object v) ? (T)v : default(T);
        }

        public void SetColor(string name, Color value) { m_Props[name] = value; }
        public Color GetColor(string name) { return Get<Color>(name); }
        public void SetTexture(string name, Texture value) { m_Props[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name); }
        public void SetVector(string name, Vector4 value) { m_Props[name] = value; }
        public Vector4 GetVector(string name) { return Get<Vector4>(name); }
        public void SetMatrix(string name, Matrix4x4 value) { m_Props[name] = value; }
        public Matrix4x4 GetMatrix(string name) { return Get<Matrix4x4>(name); }
    }

    public class Renderer : Component
    {
        private Material m_Instance;
        public Material sharedMaterial;
        public int sortingOrder;

        public bool enabled { get; set; } = true;

        // The renderer's own copy of its shared material, made on first access.
        public Material material
        {
            get
            {
                if (m_Instance == null || m_Instance != sharedMaterial)
                {
                    m_Instance = sharedMaterial = new Material(sharedMaterial ?? new Material(Shader.Find("Standard")));
                    m_Instance.name += " (Instance)";
                }
                return m_Instance;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>
        /// Empty, as this stub keeps no trail points; Unity's Clear removes the points the trail
        /// has already laid down.
        /// </summary>
        public void Clear()
        {
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private byte[] m_Pixels;
        private byte[] m_Png;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            // Format and mipChain are ignored: pixels are always four bytes each (RGBA), while
            // Unity's texture keeps the format it is given, three bytes per pixel for RGB24.
            this.width = width;
            this.height = height;
        }

        internal static Texture2D FromPngFile(string path)
        {
            byte[] png = File.ReadAllBytes(path);
            return new Texture2D(BigEndian(png, 16), BigEndian(png, 20), TextureFormat.RGBA32, false) { m_Png = png };
        }

        private byte[] Pixels
        {
            get { return m_Pixels ??= new byte[width * height * 4]; }
        }

        // RGBA, bottom row first, like Unity.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            byte[] p = Pixels;
            m_Png = null;
            for (int y = Mathf.Max(0, destY); y < Mathf.Min(height, destY + (int)source.height); y++)
            {
                for (int x = Mathf.Max(0, destX); x < Mathf.Min(width, destX + (int)source.width); x++)
                {
                    int i = (y * width + x) * 4;
                    // Every pixel read is opaque black, unlike Unity, which copies the pixels of
                    // the active render target.
                    p[i] = p[i + 1] = p[i + 2] = 0;
                    p[i + 3] = 255;
                }
            }
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            if (m_Png != null) { return m_Png; }
            byte[] p = Pixels;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal))
            {
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    z.Write(p, y * width * 4, width * 4);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            WriteBigEndian(header, 0, width);
            WriteBigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[data.Length + 12];
            WriteBigEndian(b, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
            data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < b.Length - 4; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) { crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1))); }
            }
            WriteBigEndian(b, b.Length - 4, (int)~crc);
            s.Write(b);
        }

        private static int BigEndian(byte[] b, int i)
        {
            return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
        }

        private static void WriteBigEndian(byte[] b, int i, int v)
        {
            b[i] = (byte)(v >> 24);
            b[i + 1] = (byte)(v >> 16);
            b[i + 2] = (byte)(v >> 8);
            b[i + 3] = (byte)v;
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Only the rect is kept; texture and pivot are dropped, while Unity's sprite keeps
            // both.
            return new Sprite { rect = rect };
        }
    }
}

namespace UnityEngine.Rendering { }
