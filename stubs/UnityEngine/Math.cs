// Stand-in for the Unity engine (not Unity): vectors, math, random numbers and the clock.
using System;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 left => new Vector3(-1, 0, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    /// <summary>
    /// Compares components exactly, unlike Unity, whose == treats vectors within a tiny distance of
    /// each other as equal.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b) => a.Equals(b);
    public static bool operator !=(Vector3 a, Vector3 b) => !a.Equals(b);
    public override bool Equals(object other) => other is Vector3 v && x == v.x && y == v.y && z == v.z;
    public override int GetHashCode() => (x, y, z).GetHashCode();
    public override string ToString() => string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
}

public struct Color
{
    /// <summary>
    /// Both stay at their default, all channels zero, unlike Unity's green and magenta.
    /// </summary>
    public static Color green, magenta;
}

public static class Mathf
{
    public static float Sin(float f) => (float)Math.Sin(f);
}

public static class Random
{
    static System.Random random = new System.Random();

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    /// <summary>The upper bound is excluded.</summary>
    public static int Range(int min, int max) => random.Next(min, max);

    public static Vector3 insideUnitSphere
    {
        get
        {
            Vector3 v;
            do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.magnitude > 1);
            return v;
        }
    }
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}
