// Stand-in for the Unity engine's rendering (Camera, Renderer, Material, Shader, textures, Graphics): keeps state and pixels, calls image effects, draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine;

/// <summary>
/// Holds camera, material and texture state in memory and draws no scene: a frame is only the
/// background colour passed through the image effects, and pixels live on the CPU until encoded to
/// PNG.
/// </summary>
public enum CameraClearFlags { Skybox, Color }

public enum TextureFormat { RGB24, RGBA32 }

public sealed class Camera : Behaviour
{
    public bool orthographic { get; set; }
    public float orthographicSize { get; set; } = 5f;
    public int cullingMask { get; set; } = -1;
    public CameraClearFlags clearFlags { get; set; }
    public Color backgroundColor { get; set; }
    public RenderTexture targetTexture { get; set; }

    // Enabled cameras on active objects.
    public static Camera[] allCameras => Array.FindAll(FindObjectsOfType<Camera>(), c => c.enabled);

    public static Camera main => Array.Find(allCameras, c => c.tag == "MainCamera");
    public int pixelWidth => (object)targetTexture != null ? targetTexture.width : Screen.width;
    public int pixelHeight => (object)targetTexture != null ? targetTexture.height : Screen.height;
    public Rect pixelRect => new Rect(0f, 0f, pixelWidth, pixelHeight);
    public float aspect => pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight;

    // Fills the target (or a temporary) with the background colour, then calls the image effects
    // (OnRenderImage of the object's enabled scripts, in component order), each from the previous
    // result into a temporary; the last result is copied into the target.
    public void Render()
    {
        RenderTexture target = targetTexture, result = (object)target != null ? target : RenderTexture.GetTemporary(pixelWidth, pixelHeight);
        result.Fill(backgroundColor);
        foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
        {
            RenderTexture dest = RenderTexture.GetTemporary(result.width, result.height);
            if (!mb.isActiveAndEnabled || !mb.Send("OnRenderImage", new object[] { result, dest }))
                RenderTexture.ReleaseTemporary(dest);
            else
            {
                if ((object)result != target)
                    RenderTexture.ReleaseTemporary(result);
                result = dest;
            }
        }
        if ((object)result != target)
        {
            Graphics.Blit(result, target);
            RenderTexture.ReleaseTemporary(result);
        }
    }

    // An orthographic view: the screen centre is the camera position and orthographicSize is half
    // the visible height in world units.
    public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z);
    public Vector3 WorldToScreenPoint(Vector3 p) => Vector3.Scale(WorldToViewportPoint(p), new Vector3(pixelWidth, pixelHeight, 1f));
    public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
    public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), transform.rotation * Vector3.forward);

    public Vector3 WorldToViewportPoint(Vector3 p)
    {
        Vector3 c = transform.position;
        return new Vector3((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2f * orthographicSize) + 0.5f, p.z - c.z);
    }

    public Vector3 ViewportToWorldPoint(Vector3 p)
    {
        Vector3 c = transform.position;
        return new Vector3(c.x + (p.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2f * orthographicSize, c.z + p.z);
    }
}

public class Renderer : Component
{
    private Material[] m_materials = new Material[0];
    [NonSerialized] private bool m_instanced;

    public bool enabled { get; set; } = true;
    public Material[] sharedMaterials => (Material[])m_materials.Clone();

    public Material sharedMaterial
    {
        get => m_materials.Length > 0 ? m_materials[0] : null;
        set { m_materials = new[] { value }; m_instanced = false; }
    }

    // This renderer's own copy of its shared material(s), made on first access.
    public Material material => materials[0];

    public Material[] materials
    {
        get
        {
            if (m_materials.Length == 0)
                m_materials = new[] { new Material(Shader.Find("Diffuse")) };
            if (!m_instanced)
                m_materials = Array.ConvertAll(m_materials, m => (object)m == null ? null : new Material(m));
            m_instanced = true;
            return (Material[])m_materials.Clone();
        }
    }
}

public class MeshRenderer : Renderer { }

public class SkinnedMeshRenderer : Renderer { }

public sealed class Shader : Object
{
    private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

    /// <summary>
    /// Any name gives a shader here, made and cached on first request; Unity's Shader.Find returns
    /// null for a shader it does not have.
    /// </summary>
    public static Shader Find(string name)
    {
        if (!s_shaders.TryGetValue(name, out Shader shader))
            s_shaders[name] = shader = new Shader { name = name };
        return shader;
    }
}

// Property values are kept by name so that they can be read back; "_Color" starts white.
public class Material : Object
{
    private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color> { ["_Color"] = Color.white };
    private readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
    private readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

    public Material(Shader shader)
    {
        this.shader = shader;
        name = shader?.name ?? string.Empty;
    }

    public Material(Material source)
    {
        shader = source.shader;
        name = source.name;
        m_colors = new Dictionary<string, Color>(source.m_colors);
        m_floats = new Dictionary<string, float>(source.m_floats);
        m_textures = new Dictionary<string, Texture>(source.m_textures);
    }

    public Shader shader { get; set; }
    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

    public void SetColor(string propertyName, Color color) => m_colors[propertyName] = color;
    public Color GetColor(string propertyName) => m_colors.GetValueOrDefault(propertyName);
    public void SetFloat(string propertyName, float value) => m_floats[propertyName] = value;
    public float GetFloat(string propertyName) => m_floats.GetValueOrDefault(propertyName);
    public void SetTexture(string propertyName, Texture texture) => m_textures[propertyName] = texture;
    public Texture GetTexture(string propertyName) => m_textures.GetValueOrDefault(propertyName);
}

public class Texture : Object
{
    internal int m_width, m_height;
    private Color[] m_pixels;
    private Color m_fill;

    public int width => m_width;
    public int height => m_height;

    // Every pixel is the fill colour until one is written (cheap frames for cameras that draw nothing).
    internal void Fill(Color color)
    {
        m_pixels = null;
        m_fill = color;
    }

    internal Color Pixel(int x, int y) => m_pixels == null ? m_fill : m_pixels[Math.Clamp(y, 0, m_height - 1) * m_width + Math.Clamp(x, 0, m_width - 1)];

    internal void Write(int x, int y, Color color)
    {
        if (m_pixels == null)
        {
            m_pixels = new Color[m_width * m_height];
            Array.Fill(m_pixels, m_fill);
        }
        m_pixels[y * m_width + x] = color;
    }

    // Scaled to this size, nearest pixel.
    internal void CopyFrom(Texture source)
    {
        Fill(source.m_fill);
        for (int y = 0; source.m_pixels != null && y < m_height; y++)
        {
            for (int x = 0; x < m_width; x++)
                Write(x, y, source.Pixel(x * source.m_width / m_width, y * source.m_height / m_height));
        }
    }
}

public class Texture2D : Texture
{
    public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

    public Texture2D(int width, int height, TextureFormat format, bool mipmap)
    {
        m_width = width;
        m_height = height;
        this.format = format;
    }

    public TextureFormat format { get; private set; }

    public Color GetPixel(int x, int y) => Pixel(x, y);
    /// <summary>
    /// Empty: SetPixel writes straight into the pixels that GetPixel and EncodeToPNG read, so there
    /// is nothing to upload, unlike Unity.
    /// </summary>
    public void Apply() { }

    public void SetPixel(int x, int y, Color color)
    {
        if (x >= 0 && y >= 0 && x < m_width && y < m_height)
            Write(x, y, color);
    }

    // Copies a rectangle of RenderTexture.active (the screen, black, when there is none) to (destX, destY).
    public void ReadPixels(Rect source, int destX, int destY)
    {
        RenderTexture from = RenderTexture.active;
        for (int y = 0; y < (int)source.height; y++)
        {
            for (int x = 0; x < (int)source.width; x++)
                SetPixel(destX + x, destY + y, (object)from == null ? Color.black : from.Pixel((int)source.x + x, (int)source.y + y));
        }
    }

    // A real PNG: 8-bit RGB (the callers' RGB24), top row first, zlib data, CRC-32 per chunk.
    public byte[] EncodeToPNG()
    {
        int i = 0;
        byte[] raw = new byte[m_height * (1 + m_width * 3)];
        for (int y = m_height - 1; y >= 0; y--)
        {
            raw[i++] = 0;
            for (int x = 0; x < m_width; x++)
            {
                Color c = Pixel(x, y);
                raw[i++] = ToByte(c.r);
                raw[i++] = ToByte(c.g);
                raw[i++] = ToByte(c.b);
            }
        }
        MemoryStream data = new MemoryStream(), png = new MemoryStream();
        using (ZLibStream z = new ZLibStream(data, CompressionLevel.Optimal, true))
            z.Write(raw, 0, raw.Length);
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        byte[] header = new byte[13];
        BigEndian(header, 0, (uint)m_width);
        BigEndian(header, 4, (uint)m_height);
        header[8] = 8;
        // Colour type 2 is RGB without alpha, so the texture format is ignored and an RGBA32
        // texture loses its alpha, which Unity's encoder keeps.
        header[9] = 2;
        WriteChunk(png, "IHDR", header);
        WriteChunk(png, "IDAT", data.ToArray());
        WriteChunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    private static byte ToByte(float f) => (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);

    private static void BigEndian(byte[] buffer, int offset, uint value)
    {
        for (int k = 0; k < 4; k++)
            buffer[offset + k] = (byte)(value >> (24 - 8 * k));
    }

    private static void WriteChunk(Stream png, string type, byte[] data)
    {
        byte[] chunk = new byte[data.Length + 12];
        BigEndian(chunk, 0, (uint)data.Length);
        for (int k = 0; k < 4; k++)
            chunk[4 + k] = (byte)type[k];
        data.CopyTo(chunk, 8);
        uint crc = 0xFFFFFFFF;
        for (int k = 4; k < data.Length + 8; k++)
        {
            crc ^= chunk[k];
            for (int bit = 0; bit < 8; bit++)
                crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
        }
        BigEndian(chunk, data.Length + 8, ~crc);
        png.Write(chunk);
    }
}

public sealed class RenderTexture : Texture
{
    private RenderTexture(int width, int height)
    {
        m_width = width;
        m_height = height;
    }

    public static RenderTexture active { get; set; }

    /// <summary>
    /// Every call allocates a new texture and the depth buffer argument is ignored; Unity can hand
    /// back a pooled one.
    /// </summary>
    public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0) => new RenderTexture(width, height);

    public static void ReleaseTemporary(RenderTexture temp)
    {
        temp.Fill(default(Color));
        // Once marked destroyed, the texture compares equal to null and its pixels are dropped,
        // whereas Unity returns it to a pool for reuse.
        temp.m_destroyed = true;
    }
}

public sealed class Graphics
{
    // Copies source's pixels into dest, scaled to its size (nearest pixel); a null dest is the
    // screen, which keeps nothing.
    public static void Blit(Texture source, RenderTexture dest, Material mat = null)
    {
        // mat is ignored, so the copy is plain, unlike Unity, which draws the source through the
        // material's shader.
        if ((object)dest != null && (object)source != null)
            dest.CopyFrom(source);
    }
}
