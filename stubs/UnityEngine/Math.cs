// Stand-in for the Unity engine's math types (vectors, Quaternion, Color, Rect, Bounds, Ray, Mathf, Random, LayerMask): plain values, draws nothing.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 zero => new Vector2(0f, 0f);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator *(float d, Vector2 a) => a * d;
    public static bool operator ==(Vector2 a, Vector2 b) => ((Vector3)(a - b)).sqrMagnitude < 9.99999944E-11f;
    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

    public override bool Equals(object other) => other is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
    public override int GetHashCode() => HashCode.Combine(x, y);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) : this(x, y, 0f) { }

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 up => new Vector3(0f, 1f, 0f);
    public static Vector3 down => new Vector3(0f, -1f, 0f);
    public static Vector3 right => new Vector3(1f, 0f, 0f);
    public static Vector3 left => new Vector3(-1f, 0f, 0f);
    public static Vector3 forward => new Vector3(0f, 0f, 1f);
    public static Vector3 back => new Vector3(0f, 0f, -1f);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public float sqrMagnitude => x * x + y * y + z * z;
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public void Set(float new_x, float new_y, float new_z) { x = new_x; y = new_y; z = new_z; }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
    public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 d = target - current;
        float m = d.magnitude;
        return m <= maxDistanceDelta || m == 0f ? target : current + d / m * maxDistanceDelta;
    }

    public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
    public override int GetHashCode() => HashCode.Combine(x, y, z);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

public struct Vector4
{
    public float x, y, z, w;

    public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    // Unity's order: z, then x, then y.
    public static Quaternion Euler(float x, float y, float z)
    {
        double hx = x * Mathf.Deg2Rad / 2, hy = y * Mathf.Deg2Rad / 2, hz = z * Mathf.Deg2Rad / 2;
        return new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy)) * new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx))
            * new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
    }

    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

    public Vector3 eulerAngles
    {
        get
        {
            double sinX = Math.Clamp(2.0 * (w * x - y * z), -1.0, 1.0);
            bool gimbal = Math.Abs(sinX) >= 0.99999;
            double ey = gimbal ? Math.Atan2(2.0 * (w * y - x * z), 1.0 - 2.0 * (y * y + z * z)) : Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
            double ez = gimbal ? 0.0 : Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
            return new Vector3(Degrees(Math.Asin(sinX)), Degrees(ey), Degrees(ez));
        }
        set { this = Euler(value); }
    }

    private static float Degrees(double radians)
    {
        double d = radians * Mathf.Rad2Deg % 360.0;
        return (float)(d < 0 ? d + 360.0 : d);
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

    public static bool operator ==(Quaternion a, Quaternion b) => Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.999999f;
    public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1f) { }

    public static Color white => new Color(1f, 1f, 1f);
    public static Color black => new Color(0f, 0f, 0f);
    public static Color clear => new Color(0f, 0f, 0f, 0f);
    public static Color red => new Color(1f, 0f, 0f);
    public static Color green => new Color(0f, 1f, 0f);
    public static Color blue => new Color(0f, 0f, 1f);
    public static Color yellow => new Color(1f, 0.921568632f, 0.0156862754f);
    public static Color gray => new Color(0.5f, 0.5f, 0.5f);

    public static Color operator +(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
    public static Color operator -(Color a, Color b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);
    public static Color operator *(Color a, Color b) => new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
    public static Color operator *(Color a, float f) => new Color(a.r * f, a.g * f, a.b * f, a.a * f);
    public static Color operator *(float f, Color a) => a * f;
    public static bool operator ==(Color a, Color b) => a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
    public static bool operator !=(Color a, Color b) => !(a == b);

    public static Color Lerp(Color a, Color b, float t) => a + (b - a) * Mathf.Clamp01(t);

    public override bool Equals(object other) => other is Color c && this == c;
    public override int GetHashCode() => HashCode.Combine(r, g, b, a);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public struct Rect
{
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

    public float x { get; set; }
    public float y { get; set; }
    public float width { get; set; }
    public float height { get; set; }
    public float xMax => x + width;
    public float yMax => y + height;

    public bool Contains(Vector2 point) => point.x >= x && point.x < xMax && point.y >= y && point.y < yMax;
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
}

public struct Ray
{
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

    public Vector3 origin { get; set; }
    public Vector3 direction { get; set; }

    public Vector3 GetPoint(float distance) => origin + direction * distance;
}

public struct Bounds
{
    public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

    public Vector3 center { get; set; }
    public Vector3 extents { get; set; }
    public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
    public Vector3 min { get => center - extents; set => SetMinMax(value, max); }
    public Vector3 max { get => center + extents; set => SetMinMax(min, value); }

    public void SetMinMax(Vector3 min, Vector3 max)
    {
        extents = (max - min) * 0.5f;
        center = min + extents;
    }

    public void Encapsulate(Vector3 point) => SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));

    public void Encapsulate(Bounds bounds)
    {
        Encapsulate(bounds.min);
        Encapsulate(bounds.max);
    }

    public bool Contains(Vector3 p) => p == Vector3.Max(min, Vector3.Min(max, p));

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

    public override string ToString() => "Center: " + center + ", Extents: " + extents;
}

public struct Mathf
{
    public const float PI = (float)Math.PI;
    public const float Deg2Rad = PI / 180f;
    public const float Rad2Deg = 180f / PI;

    public static float Lerp(float from, float to, float t) => from + (to - from) * Clamp01(t);
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0f, 1f);
    public static float Min(float a, float b) => a < b ? a : b;
    public static int Min(int a, int b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static int Max(int a, int b) => a > b ? a : b;
    public static float Abs(float f) => Math.Abs(f);
    public static int Abs(int i) => Math.Abs(i);
    public static float Sqrt(float f) => (float)Math.Sqrt(f);
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Cos(float f) => (float)Math.Cos(f);
    public static float Floor(float f) => (float)Math.Floor(f);
    public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
    public static int FloorToInt(float f) => (int)Math.Floor(f);
    public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    public static float Sign(float f) => f >= 0f ? 1f : -1f;
    public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
    public static float MoveTowards(float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
    public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
    public static float PingPong(float t, float length) => length - Math.Abs(Repeat(t, length * 2f) - length);

    public static float SmoothStep(float from, float to, float t)
    {
        t = Clamp01(t);
        t = -2f * t * t * t + 3f * t * t;
        return to * t + from * (1f - t);
    }
}

public sealed class Random
{
    private static int s_seed = Environment.TickCount;
    private static System.Random s_random = new System.Random(s_seed);

    public static int seed
    {
        get => s_seed;
        set { s_seed = value; s_random = new System.Random(value); }
    }

    // 0 to 1, both included.
    public static float value => (float)(s_random.Next(0, 16777217) / 16777216.0);
    public static float Range(float min, float max) => min + (max - min) * value;
    // min included, max excluded (min when they are equal).
    public static int Range(int min, int max) => min < max ? s_random.Next(min, max) : min;
}

public struct LayerMask
{
    private static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Particles" };

    public static int NameToLayer(string layerName) => layerName == null ? -1 : Array.IndexOf(s_names, layerName);
}
