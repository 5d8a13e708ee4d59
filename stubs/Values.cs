// Stand-in for Unity's value types and enums (the engine is not on this machine).
using System;
using System.Globalization;

namespace UnityEngine {
  public struct Vector3 {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z = 0f) {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero {
      get { return new Vector3(0f, 0f, 0f); }
    }

    /// <summary>
    /// Any index other than 0 or 1 gives z here. Unity throws IndexOutOfRangeException outside 0 to
    /// 2.
    /// </summary>
    public float this[int index] {
      get { return index == 0 ? x : index == 1 ? y : z; }
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) {
      return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b) {
      return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Vector3 operator *(Vector3 a, float d) {
      return new Vector3(a.x * d, a.y * d, a.z * d);
    }

    /// <summary>
    /// True when the difference is shorter than 1e-5.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b) {
      Vector3 d = a - b;
      return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
    }

    public static bool operator !=(Vector3 a, Vector3 b) {
      return !(a == b);
    }

    public override bool Equals(object other) {
      return other is Vector3 v && x == v.x && y == v.y && z == v.z;
    }

    public override int GetHashCode() {
      return HashCode.Combine(x, y, z);
    }

    /// <summary>
    /// t is clamped to [0, 1].
    /// </summary>
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
      return a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public override string ToString() {
      return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
  }

  public struct Quaternion {
    /// <summary>
    /// This stub Quaternion holds no components, so identity carries no rotation values. In Unity
    /// identity is (0, 0, 0, 1).
    /// </summary>
    public static Quaternion identity {
      get { return new Quaternion(); }
    }
  }

  public struct Color {
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a = 1f) {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public static Color white { get { return new Color(1f, 1f, 1f); } }
    public static Color black { get { return new Color(0f, 0f, 0f); } }
    public static Color red { get { return new Color(1f, 0f, 0f); } }
    public static Color green { get { return new Color(0f, 1f, 0f); } }
    public static Color cyan { get { return new Color(0f, 1f, 1f); } }
    public static Color magenta { get { return new Color(1f, 0f, 1f); } }
    public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }

    public override string ToString() {
      return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }
  }

  public struct Rect {
    public float x;
    public float y;
    public float width;
    public float height;

    public Rect(float x, float y, float width, float height) {
      this.x = x;
      this.y = y;
      this.width = width;
      this.height = height;
    }

    public bool Contains(Vector3 point) {
      return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }
  }

  public struct Ray {
    public Vector3 origin;
    public Vector3 direction;

    public Ray(Vector3 origin, Vector3 direction) {
      this.origin = origin;
      this.direction = direction;
    }
  }

  public struct RaycastHit {
    public Collider collider;
  }

  public enum TextAnchor { UpperCenter, MiddleCenter, LowerCenter }

  public enum FontStyle { Normal, Bold }

  public enum ScaleMode { StretchToFill, ScaleAndCrop }

  public enum ScreenOrientation { Portrait, LandscapeLeft }

  public enum TextureFormat { ARGB32 }

  public enum TextureWrapMode { Repeat, Clamp }

  public enum FilterMode { Point, Bilinear }
}
