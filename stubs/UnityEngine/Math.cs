// A plain stand-in for Unity's vectors, colours, rects, rays, planes and maths: not Unity's own code.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public static readonly Vector3 zero = new Vector3(0, 0, 0);
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public float this[int i]
    {
        get => i == 0 ? x : i == 1 ? y : i == 2 ? z : throw new IndexOutOfRangeException();
        set { if (i == 0) x = value; else if (i == 1) y = value; else if (i == 2) z = value; else throw new IndexOutOfRangeException(); }
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    public static Vector3 operator *(float f, Vector3 a) => a * f;
    public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
    internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
}

public struct Color
{
    /// <summary>
    /// No alpha here, unlike Unity's Color, which has an a component.
    /// </summary>
    public float r, g, b;
    public static readonly Color white = new Color(1, 1, 1);
    public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
}

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Ray
{
    public Vector3 origin, direction;
    /// <summary>The direction is kept at unit length, so distances along the ray are world units.</summary>
    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction / Mathf.Sqrt(Vector3.Dot(direction, direction));
    }
}

public struct RaycastHit
{
    public Vector3 point;
    public Transform transform;
}

public struct Plane
{
    Vector3 normal;
    float distance;
    /// <summary>
    /// The normal is kept as given, whereas Unity's constructor normalizes it first.
    /// </summary>
    public Plane(Vector3 normal, Vector3 point) { this.normal = normal; distance = -Vector3.Dot(normal, point); }

    /// <summary>True where the ray meets the plane in front of its origin; enter is the distance along it.</summary>
    public bool Raycast(Ray ray, out float enter)
    {
        float along = Vector3.Dot(ray.direction, normal);
        // Only an exact zero counts as parallel here, where Unity also treats a nearly zero value
        // as parallel.
        enter = along == 0 ? 0 : -(Vector3.Dot(ray.origin, normal) + distance) / along;
        return enter > 0;
    }
}

public static class Mathf
{
    public static float Sqrt(float f) => (float)Math.Sqrt(f);
}

public static class Random
{
    static readonly System.Random source = new System.Random();
    /// <summary>
    /// NextSingle never returns 1, while Unity's Random.value can.
    /// </summary>
    public static float value => source.NextSingle();
}
