// Stand-in for Unity's immediate-mode GUI (the engine is not on this machine): nothing is drawn;
// each control is recorded for the host, a tap goes to the first button under it, and typed text
// to the text field under it.
using System;
using System.Reflection;
using UnityHost;

namespace UnityEngine {
  public class GUIStyleState {
    public Texture2D background;
    public Color textColor = Color.black;

    internal GUIStyleState Copy() {
      return (GUIStyleState)MemberwiseClone();
    }
  }

  public class GUIStyle {
    public GUIStyleState normal = new GUIStyleState();
    public GUIStyleState hover = new GUIStyleState();
    public GUIStyleState active = new GUIStyleState();
    public GUIStyleState focused = new GUIStyleState();
    public int fontSize;
    public FontStyle fontStyle;
    public TextAnchor alignment;

    public GUIStyle() { }

    public GUIStyle(GUIStyle other) {
      normal = other.normal.Copy();
      hover = other.hover.Copy();
      active = other.active.Copy();
      focused = other.focused.Copy();
      fontSize = other.fontSize;
      fontStyle = other.fontStyle;
      alignment = other.alignment;
    }

    /// <summary>
    /// A copy of the current skin's style of that name, such as "button".
    /// </summary>
    public GUIStyle(string styleName) : this((GUIStyle)typeof(GUISkin).GetField(styleName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance).GetValue(GUI.skin)) { }
  }

  public class GUISkin : Object {
    public GUIStyle box = new GUIStyle();
    public GUIStyle button = new GUIStyle();
    public GUIStyle label = new GUIStyle();
    public GUIStyle textField = new GUIStyle();
  }

  public static class GUI {
    private static readonly GUISkin defaultSkin = new GUISkin();
    private static GUISkin currentSkin;

    public static GUISkin skin {
      get { return currentSkin ?? defaultSkin; }
      set { currentSkin = value; }
    }

    public static Color color = Color.white;
    public static Color contentColor = Color.white;

    public static bool Button(Rect position, string text) {
      return Button(position, text, skin.button);
    }

    /// <summary>
    /// True for the first button of the frame that a tap falls on.
    /// </summary>
    public static bool Button(Rect position, string text, GUIStyle style) {
      Draw("Button", position, text);
      return Take(position) != null;
    }

    public static void Label(Rect position, string text) {
      Draw("Label", position, text);
    }

    public static void Label(Rect position, Texture2D image) {
      Draw("Label", position, image.name);
    }

    public static void Box(Rect position, string text, GUIStyle style) {
      Draw("Box", position, text);
    }

    public static string TextField(Rect position, string text, int maxLength) {
      if (Engine.typed != null && position.Contains(Point(Engine.typed.Value.point))) {
        text = Engine.typed.Value.text;
        text = text.Substring(0, Math.Min(text.Length, maxLength));
      }
      Draw("TextField", position, text);
      return text;
    }

    /// <summary>
    /// A tap on the bar moves the value to that point, between topValue and bottomValue - size.
    /// </summary>
    public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue) {
      Vector3? tapped = Take(position);
      if (tapped != null) {
        value = Math.Clamp(topValue + (tapped.Value.y - position.y) / position.height * (bottomValue - topValue), topValue, Math.Max(topValue, bottomValue - size));
      }
      Draw("VerticalScrollbar", position, value.ToString());
      return value;
    }

    public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode = ScaleMode.StretchToFill) { }

    private static void Draw(string kind, Rect position, string text) {
      Engine.Drawn.Add((kind, position, text, contentColor));
    }

    /// <summary>
    /// The frame's tap, in GUI points, if it falls on the rect and no control has taken it yet.
    /// </summary>
    private static Vector3? Take(Rect position) {
      if (Engine.tap == null || !position.Contains(Point(Engine.tap.Value))) {
        return null;
      }
      Vector3 point = Point(Engine.tap.Value);
      Engine.tap = null;
      return point;
    }

    /// <summary>
    /// GUI points count from the top left, screen points from the bottom left.
    /// </summary>
    private static Vector3 Point(Vector3 screenPoint) {
      return new Vector3(screenPoint.x, Screen.height - screenPoint.y);
    }
  }
}

namespace UnityEngine.UI {
  public class Text : Behaviour {
    public string text;
    public Color color;
  }
}
