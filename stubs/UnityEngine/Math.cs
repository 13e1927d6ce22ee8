// Stand-in for the Unity engine's math types (vectors, Quaternion, Color, Rect, Bounds, Ray, Mathf, Random, LayerMask): plain values, draws nothing.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 zero => new Vector2(0f, 0f);

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 up => new Vector3(0f, 1f, 0f);
    public static Vector3 forward => new Vector3(0f, 0f, 1f);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public float sqrMagnitude => x * x + y * y + z * z;
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    // Equal within a hundred-thousandth, so that rounding in the math above does not tell them apart.
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
    public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));

    public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
    public override int GetHashCode() => HashCode.Combine(x, y, z);
}

public struct Vector4
{
    public float x, y, z, w;

    public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    // Unity's order: z, then x, then y.
    public static Quaternion Euler(Vector3 euler)
    {
        double hx = euler.x * Mathf.Deg2Rad / 2, hy = euler.y * Mathf.Deg2Rad / 2, hz = euler.z * Mathf.Deg2Rad / 2;
        return new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy)) * new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx))
            * new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new Vector3(q.x, q.y, q.z), t = 2f * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1f) { }

    public static Color white => new Color(1f, 1f, 1f);
    public static Color black => new Color(0f, 0f, 0f);
    public static Color red => new Color(1f, 0f, 0f);
    public static Color gray => new Color(0.5f, 0.5f, 0.5f);

    public static Color operator +(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
    public static Color operator *(float f, Color a) => new Color(a.r * f, a.g * f, a.b * f, a.a * f);
    /// <summary>
    /// Exact comparison of each channel; Unity's Color equality tolerates a tiny difference, so
    /// colours reached by different arithmetic can be equal there but not here.
    /// </summary>
    public static bool operator ==(Color a, Color b) => a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
    public static bool operator !=(Color a, Color b) => !(a == b);

    public override bool Equals(object other) => other is Color c && this == c;
    public override int GetHashCode() => HashCode.Combine(r, g, b, a);
}

public struct Rect
{
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

    public float x { get; set; }
    public float y { get; set; }
    public float width { get; set; }
    public float height { get; set; }
}

public struct Ray
{
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

    public Vector3 origin { get; set; }
    public Vector3 direction { get; set; }
}

public struct Bounds
{
    public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

    public Vector3 center { get; set; }
    public Vector3 extents { get; set; }
    public Vector3 size => extents * 2f;
    public Vector3 min => center - extents;
    public Vector3 max => center + extents;

    public void SetMinMax(Vector3 min, Vector3 max)
    {
        extents = (max - min) * 0.5f;
        center = min + extents;
    }

    // Slab test: the ray (a half line) passes through the box.
    public bool IntersectRay(Ray ray)
    {
        double near = double.NegativeInfinity, far = double.PositiveInfinity;
        Vector3 lo = min, hi = max, o = ray.origin, d = ray.direction;
        float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, los = { lo.x, lo.y, lo.z }, his = { hi.x, hi.y, hi.z };
        for (int i = 0; i < 3; i++)
        {
            if (ds[i] == 0f && (os[i] < los[i] || os[i] > his[i]))
                return false;
            if (ds[i] == 0f)
                continue;
            double t1 = (los[i] - os[i]) / (double)ds[i], t2 = (his[i] - os[i]) / (double)ds[i];
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
        }
        return near <= far && far >= 0.0;
    }
}

public struct Mathf
{
    public const float Deg2Rad = (float)Math.PI / 180f;

    public static float Lerp(float from, float to, float t) => from + (to - from) * Clamp01(t);
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0f, 1f);
    public static float Max(float a, float b) => a > b ? a : b;
    public static float Abs(float f) => Math.Abs(f);
    public static float Sqrt(float f) => (float)Math.Sqrt(f);
    public static float Floor(float f) => (float)Math.Floor(f);
    public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
    public static float MoveTowards(float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
}

public sealed class Random
{
    private static System.Random s_random = new System.Random();

    // 0 to 1, both included.
    public static float value => (float)(s_random.Next(0, 16777217) / 16777216.0);
    public static float Range(float min, float max) => min + (max - min) * value;
}

public struct LayerMask
{
    // The layers that the callers name.
    private static readonly string[] s_names = { "Default", "Particles" };

    /// <summary>
    /// Any name but these two gives -1, as Unity does for an undefined layer; Particles gets 1
    /// here, the index Unity keeps for its built-in TransparentFX layer, whereas a user-defined
    /// layer sits at 8 or higher.
    /// </summary>
    public static int NameToLayer(string layerName) => layerName == null ? -1 : Array.IndexOf(s_names, layerName);
}
