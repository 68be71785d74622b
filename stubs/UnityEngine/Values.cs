// Stand-in for the Unity engine: the values and helpers that the scripts call.
using System;

namespace UnityEngine;

/// <summary>
/// Equality here is exact per field, unlike Unity's == on vectors, which allows a tiny difference.
/// </summary>
public record struct Vector2(float x, float y)
{
    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 left => new Vector2(-1, 0);
    public static Vector2 right => new Vector2(1, 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public record struct Quaternion(System.Numerics.Quaternion value)
{
    public static Quaternion AngleAxis(float angle, Vector3 axis) =>
        new(System.Numerics.Quaternion.CreateFromAxisAngle(new(axis.x, axis.y, axis.z), angle * MathF.PI / 180));

    public static Quaternion Euler(Vector3 e) => AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, new Vector3(0, 0, 1));

    public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.value * b.value);
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color red => new Color(1, 0, 0, 1);
    public static Color yellow => new Color(1, 1, 0, 1);
    public static Color blue => new Color(0, 0, 1, 1);
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);

    /// <summary>
    /// The upper bound is never returned, unlike Unity's float Range, which includes it.
    /// </summary>
    public static float Range(float min, float max) => min + (max - min) * random.NextSingle();
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Time
{
    /// <summary>
    /// Every frame lasts exactly 1/60 s, unlike Unity's measured frame time.
    /// </summary>
    public static float deltaTime = 1f / 60, time;
}
