// Stands in for Unity (UnityEngine), which is not available here: vectors, colours and numbers.
namespace UnityEngine {
  public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero { get { return new Vector2(0, 0); } }
    public static float Distance(Vector2 a, Vector2 b) { return (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
  }

  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
  }

  public struct Quaternion {
    /// <summary>
    /// A value with no fields in this stub; Unity's identity is the rotation (0, 0, 0, 1).
    /// </summary>
    public static Quaternion identity { get { return new Quaternion(); } }
  }

  public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
  }

  public struct Rect {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
  }

  public static class Mathf {
    public static float Abs(float f) { return System.Math.Abs(f); }
    public static int Min(int a, int b) { return System.Math.Min(a, b); }
  }

  public static class Random {
    static readonly System.Random source = new System.Random();
    /// <summary>
    /// NextDouble stays below 1, so max is never returned here, while Unity's float Range can
    /// return it.
    /// </summary>
    public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
  }
}
