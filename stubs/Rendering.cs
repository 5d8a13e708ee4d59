// Stand-in for Unity's rendering, input, time and log (the engine is not on this machine): colours,
// textures and camera values are kept, nothing is drawn. The screen is 320 x 480.
using System;
using UnityHost;

namespace UnityEngine {
  public class Material {
    public Color color = Color.white;
  }

  public class Renderer : Component {
    private Material instance;

    public Material material {
      get { return instance ?? (instance = new Material()); }
    }
  }

  public class MeshRenderer : Renderer { }

  public class SpriteRenderer : Renderer {
    public Color color = Color.white;
  }

  public class Texture2D : Object {
    private readonly Color[] pixels;

    public Texture2D(int width, int height) {
      this.width = width;
      this.height = height;
      pixels = new Color[width * height];
    }

    public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

    public int width { get; private set; }
    public int height { get; private set; }
    public TextureWrapMode wrapMode { get; set; }
    public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

    /// <summary>
    /// A point outside the texture is clamped or repeated, as wrapMode says.
    /// </summary>
    public void SetPixel(int x, int y, Color color) {
      pixels[Index(y, height) * width + Index(x, width)] = color;
    }

    public Color GetPixel(int x, int y) {
      return pixels[Index(y, height) * width + Index(x, width)];
    }

    /// <summary>
    /// Nothing to upload: there is no renderer.
    /// </summary>
    public void Apply() { }

    private int Index(int value, int size) {
      return wrapMode == TextureWrapMode.Clamp ? Math.Clamp(value, 0, size - 1) : (value % size + size) % size;
    }
  }

  /// <summary>
  /// Orthographic and unrotated, looking along +z.
  /// </summary>
  public class Camera : Behaviour {
    public bool orthographic;
    public float orthographicSize = 5f;

    public static Camera main {
      get { return Object.FindObjectOfType<Camera>(); }
    }

    public Ray ScreenPointToRay(Vector3 position) {
      Vector3 world = transform.position + new Vector3((position.x / Screen.width * 2 - 1) * HalfWidth, (position.y / Screen.height * 2 - 1) * orthographicSize);
      return new Ray(world, new Vector3(0f, 0f, 1f));
    }

    public Vector3 WorldToScreenPoint(Vector3 position) {
      Vector3 offset = position - transform.position;
      return new Vector3((offset.x / HalfWidth + 1) * Screen.width / 2, (offset.y / orthographicSize + 1) * Screen.height / 2, offset.z);
    }

    private float HalfWidth {
      get { return orthographicSize * Screen.width / Screen.height; }
    }
  }

  public static class Screen {
    public static int width {
      get { return 320; }
    }

    public static int height {
      get { return 480; }
    }

    public static ScreenOrientation orientation { get; set; }
  }

  /// <summary>
  /// A tap that the host gives is the left mouse button, down for one frame.
  /// </summary>
  public static class Input {
    public static Vector3 mousePosition {
      get { return Engine.tap.GetValueOrDefault(); }
    }

    public static bool GetMouseButtonDown(int button) {
      return button == 0 && Engine.tap != null;
    }
  }

  public static class Time {
    public static float deltaTime {
      get { return 0.02f; }
    }
  }

  /// <summary>
  /// Log lines go to standard error.
  /// </summary>
  public static class Debug {
    public static void Log(object message) {
      Console.Error.WriteLine(message);
    }

    public static void LogError(object message) {
      Console.Error.WriteLine("Error: " + message);
    }
  }
}
