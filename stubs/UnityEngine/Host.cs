// Stands in for Unity (UnityEngine), which is not available here: the frame loop, levels, input and saved settings.
// Host is not Unity's API: it is what the program that plays Unity's part calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public static class Host {
    public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();     // builders, by level name
    public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();  // for Resources.Load
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> to_wake = new List<MonoBehaviour>();
    internal static readonly List<Object> dying = new List<Object>();

    public static IEnumerable<GameObject> scene { get { return objects.Where(o => !o.destroyed); } }
    internal static IEnumerable<GameObject> active { get { return scene.Where(o => !o.dying); } }  // still get messages

    // A prefab: kept for Resources.Load and Instantiate, not in the scene.
    public static void Prefab(GameObject go) {
      objects.Remove(go);
      to_wake.RemoveAll(m => m.gameObject == go);
      resources[go.name] = go;
    }

    // Empties the world: every object, saved setting, sound and label.
    public static void Reset() {
      foreach (GameObject o in objects) Gone(o);
      objects.Clear(); to_wake.Clear(); dying.Clear();
      PlayerPrefs.DeleteAll();
      AudioSource.played.Clear(); GUI.labels.Clear();
      Input.down = Input.up = false;
      Application.loadedLevelName = null;
    }

    // One frame of Time.deltaTime: Awake, Start, FixedUpdate, the physics step, Update, animations, OnGUI; then what was destroyed is gone.
    public static void Step() {
      WakeAll();
      for (List<MonoBehaviour> fresh; (fresh = Scripts().Where(m => !m.started).ToList()).Count > 0; ) {
        foreach (MonoBehaviour m in fresh) { m.started = true; Send(m, "Start"); }
      }
      foreach (MonoBehaviour m in Scripts()) Send(m, "FixedUpdate");
      Physics2D.Step();
      foreach (MonoBehaviour m in Scripts()) Send(m, "Update");
      foreach (Animation a in active.SelectMany(o => o.components.OfType<Animation>()).ToList()) {
        if (a.time < a.length && (a.time += Time.deltaTime) >= a.length) SendAll(a.gameObject, a.functionName, null);
      }
      GUI.labels.Clear();
      foreach (MonoBehaviour m in Scripts()) Send(m, "OnGUI");
      Input.down = Input.up = false;
      foreach (Object o in dying.ToList()) {
        if (o is GameObject go) { objects.Remove(go); Gone(go); }
        else { Component c = (Component)o; c.gameObject.components.Remove(c); c.destroyed = true; }
      }
      dying.Clear();
    }

    internal static void WakeAll() {
      while (to_wake.Count > 0) {
        MonoBehaviour m = to_wake[0];
        to_wake.RemoveAt(0);
        if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
      }
    }

    internal static void LoadLevel(string name) {
      foreach (GameObject o in objects.Where(o => !o.keep)) Gone(o);
      objects.RemoveAll(o => o.destroyed);
      to_wake.RemoveAll(m => m.destroyed);
      Application.loadedLevelName = name;
      levels[name]();
      WakeAll();
    }

    static void Gone(GameObject o) {
      o.destroyed = true;
      foreach (Component c in o.components) c.destroyed = true;
    }

    // The scripts that still get messages, as they stand now.
    static List<MonoBehaviour> Scripts() {
      return active.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => !m.dying && !m.destroyed).ToList();
    }

    // Calls a script's method by name, private ones too, as Unity does.
    internal static void Send(MonoBehaviour m, string method, params object[] args) {
      if (m.dying || m.destroyed || m.gameObject.dying) return;
      MethodInfo info = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      if (info != null) info.Invoke(m, info.GetParameters().Length == 0 ? null : args);
    }
    internal static void SendAll(GameObject go, string method, object arg) {
      foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList()) Send(m, method, arg);
    }
  }

  public static class Time {
    public const float deltaTime = 0.02f;
  }

  public static class Screen {
    public static int width, height;  // set by the host
  }

  public static class Input {
    public static Vector3 mousePosition;  // set by the host
    public static bool down, up;          // set by the host for the next frame
    public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
    public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
  }

  // Kept in memory for the run.
  public static class PlayerPrefs {
    public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();  // for the host
    public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
    public static void SetInt(string key, int value) { values[key] = value; }
    public static void DeleteAll() { values.Clear(); }
  }

  public static class Application {
    public static string loadedLevelName;
    public static void LoadLevel(string name) { Host.LoadLevel(name); }
  }

  public static class Resources {
    public static Object Load(string path) { return Host.resources.TryGetValue(path, out Object o) ? o : null; }
  }
}
