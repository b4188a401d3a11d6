// Stands in for Unity (UnityEngine), which is not available here: the camera, what is drawn and what is heard.
// Nothing is rendered or played: labels and sounds are kept for the host to print.
using System.Collections.Generic;

namespace UnityEngine {
  public class Renderer : Component {
    public bool enabled = true;
    public Material material = new Material();
  }

  public class SpriteRenderer : Renderer {
    public Sprite sprite;
  }

  public class Material : Object {
    public Color color = new Color(1, 1, 1, 1);
    public Material() { }
    public Material(Material source) { color = source.color; }
  }

  // A sprite animation played once: at its end, the clip's event calls functionName on the object's scripts.
  public class Animation : Component {
    public float length;
    public string functionName;
    internal float time;
  }

  public class Sprite : Object { }
  public class AudioClip : Object { }

  public class Texture2D : Object {
    public static readonly Texture2D whiteTexture = new Texture2D();
  }

  // An orthographic camera drawing into rect, a part of the screen.
  public class Camera : Behaviour {
    public float orthographicSize;
    public Rect rect = new Rect(0, 0, 1, 1);

    public static Camera main {
      get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go ? go.GetComponent<Camera>() : null; }
    }
    public float pixelHeight { get { return rect.height * Screen.height; } }
    float pixelWidth { get { return rect.width * Screen.width; } }
    float halfWidth { get { return orthographicSize * pixelWidth / pixelHeight; } }

    public Vector3 ScreenToWorldPoint(Vector3 p) {
      Vector3 c = transform.position;
      return new Vector3(c.x + ((p.x - rect.x * Screen.width) / pixelWidth * 2 - 1) * halfWidth,
                         c.y + ((p.y - rect.y * Screen.height) / pixelHeight * 2 - 1) * orthographicSize, c.z + p.z);
    }
    public Vector3 WorldToScreenPoint(Vector3 p) {
      Vector3 c = transform.position;
      return new Vector3(rect.x * Screen.width + ((p.x - c.x) / halfWidth + 1) / 2 * pixelWidth,
                         rect.y * Screen.height + ((p.y - c.y) / orthographicSize + 1) / 2 * pixelHeight, p.z - c.z);
    }
  }

  public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight }

  public class GUIStyleState {
    public Color textColor;
  }

  public class GUIStyle {
    public int fontSize;
    public TextAnchor alignment;
    public GUIStyleState normal = new GUIStyleState();
  }

  public static class GUI {
    public static readonly List<string> labels = new List<string>();  // the texts drawn this frame, for the host
    public static Color color = new Color(1, 1, 1, 1);
    public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    public static void DrawTexture(Rect position, Texture2D image) { }
  }

  public class AudioSource : Behaviour {
    public static readonly List<(string clip, float volume)> played = new List<(string, float)>();  // for the host
    public AudioClip clip;
    public float volume = 1;
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { played.Add((clip.name, volume)); }
  }
}
