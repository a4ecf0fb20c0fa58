// Stand-in for Unity's math types: vectors, quaternions (Unity's left-handed frame and Z-X-Y Euler order), Mathf and Random.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public static readonly Vector2 zero = new Vector2(), one = new Vector2 { x = 1, y = 1 };
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static readonly Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1), up = new Vector3(0, 1, 0),
        down = new Vector3(0, -1, 0), right = new Vector3(1, 0, 0), forward = new Vector3(0, 0, 1);

    /// <summary>
    /// Any index other than 0 or 1 gives z here; Unity throws IndexOutOfRangeException.
    /// </summary>
    public float this[int index] => index == 0 ? x : index == 1 ? y : z;

    /// <summary>
    /// A zero vector gives NaN components here; Unity's normalized returns the zero vector when the
    /// length is very small.
    /// </summary>
    public Vector3 normalized => this / MathF.Sqrt(Dot(this, this));

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 operator *(float d, Vector3 a) => a * d;

    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public Vector3 eulerAngles => new Vector3(
        Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
        Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
        Degrees(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

    private static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;

    private static float Half(float degrees) => degrees * MathF.PI / 360;

    public static Quaternion Euler(float x, float y, float z) =>
        new Quaternion(0, MathF.Sin(Half(y)), 0, MathF.Cos(Half(y)))
        * new Quaternion(MathF.Sin(Half(x)), 0, 0, MathF.Cos(Half(x)))
        * new Quaternion(0, 0, MathF.Sin(Half(z)), MathF.Cos(Half(z)));

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        Vector3 z = forward.normalized, x = Vector3.Cross(upwards, z).normalized, y = Vector3.Cross(z, x);
        return new Quaternion(
            MathF.CopySign(MathF.Sqrt(Math.Max(0, 1 + x.x - y.y - z.z)) / 2, y.z - z.y),
            MathF.CopySign(MathF.Sqrt(Math.Max(0, 1 - x.x + y.y - z.z)) / 2, z.x - x.z),
            MathF.CopySign(MathF.Sqrt(Math.Max(0, 1 - x.x - y.y + z.z)) / 2, x.y - y.x),
            MathF.Sqrt(Math.Max(0, 1 + x.x + y.y + z.z)) / 2);
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        return 2 * Vector3.Dot(u, v) * u + (q.w * q.w - Vector3.Dot(u, u)) * v + 2 * q.w * Vector3.Cross(u, v);
    }
}

public struct LayerMask
{
    public int value;
}

public static class Mathf
{
    public static float Round(float f) => MathF.Round(f);

    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
}

public static class Random
{
    private static readonly System.Random random = new System.Random();

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}
