/*
 * Drives the game from typed commands. Start empties the host, registers the levels, loads the
 * title and runs one frame. Run turns each command into frames of mouse input or waiting, or
 * prints the scene or saved settings. Report then prints only what changed: the level name, sounds
 * played since the last report, the music state and the labels drawn in the last frame.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part: loads the title, then runs frames for each typed command and prints what a player would see and hear.
/// </summary>
public static class program {
  /// <summary>
  /// Level name last printed, so each new level is printed once.
  /// </summary>
  static string level;
  /// <summary>
  /// Clip name, volume and playing flag of the music at the last report; music is printed only when
  /// one of them changes.
  /// </summary>
  static (string, float, bool) music;

  static void Main() {
    // Invariant culture makes float parsing and "0.00" output use a dot, whatever the machine's
    // locale.
    CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    Start();
    Console.WriteLine("commands: click NAME | drag NAME X Y | wait S | look | prefs");
    for (string line; (line = Console.ReadLine()) != null; ) Run(line);
  }

  public static void Start() {
    Host.Reset();
    scenes.Register();
    Application.LoadLevel("title");
    Host.Step();
    Report();
  }

  public static void Run(string line) {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) return;
    GameObject target = words.Length > 1 ? Find(words[1]) : null;
    // Commands that need an object stop here, without a report, when the name is missing or
    // matches nothing.
    if ((words[0] == "click" || words[0] == "drag") && target == null) {
      Console.WriteLine("no object named " + (words.Length > 1 ? words[1] : "(none)"));
      return;
    }
    if (words[0] == "click" && words.Length == 2) {
      Mouse(target.transform.position, true, false);
      Mouse(target.transform.position, false, true);
    }
    else if (words[0] == "drag" && words.Length == 4 && float.TryParse(words[2], out float x) && float.TryParse(words[3], out float y)) {
      Vector3 from = target.transform.position;
      Mouse(from, true, false);
      // Five evenly spaced frames move the held mouse toward the goal; from (0, 0) to (1, 2) the
      // first is at (0.2, 0.4).
      for (int i = 1; i <= 5; i++) Mouse(new Vector3(from.x + (x - from.x) * i / 5, from.y + (y - from.y) * i / 5, 0), false, false);
      Mouse(new Vector3(x, y, 0), false, true);
    }
    else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds)) {
      // At 0.02 s a frame, wait 1 runs 50 frames.
      for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Host.Step();
    }
    else if (words[0] == "look" && words.Length == 1) {
      foreach (GameObject o in Host.scene) {
        chara c = o.GetComponent<chara>();
        Console.WriteLine("  " + o.name + " [" + o.tag + "] (" + o.transform.position.x.ToString("0.00") + ", "
          + o.transform.position.y.ToString("0.00") + ")" + (c ? " hp " + c.hp : ""));
      }
    }
    else if (words[0] == "prefs" && words.Length == 1) {
      foreach (var pref in PlayerPrefs.values) Console.WriteLine("  " + pref.Key + " = " + pref.Value);
    }
    else {
      Console.WriteLine("unknown command: " + line);
      return;
    }
    Report();
  }

  // 名前のオブジェクト（複製は "(Clone)" なしでもよい）
  static GameObject Find(string name) {
    // The first match in scene order wins.
    return Host.scene.FirstOrDefault(o => o.name == name || o.name == name + "(Clone)");
  }

  // 1フレーム、マウスを世界座標の点に置く
  static void Mouse(Vector3 world, bool down, bool up) {
    Input.mousePosition = Camera.main.WorldToScreenPoint(world);
    // The flags last for the one Step below, which clears them at its end.
    Input.down = down;
    Input.up = up;
    Host.Step();
  }

  static void Report() {
    if (Application.loadedLevelName != level) {
      level = Application.loadedLevelName;
      Console.WriteLine("level: " + level);
    }
    foreach (var sound in AudioSource.played) Console.WriteLine("sound: " + sound.clip + " " + sound.volume.ToString("0.00"));
    // Clearing the list makes each sound print only once.
    AudioSource.played.Clear();
    AudioSource bgm = GameObject.Find("fade").GetComponent<AudioSource>();
    var now = (bgm.clip.name, bgm.volume, bgm.isPlaying);
    if (now != music) Console.WriteLine(bgm.isPlaying ? "music: " + bgm.clip.name + " " + bgm.volume.ToString("0.00") : "music: stopped");
    music = now;
    if (GUI.labels.Count > 0) Console.WriteLine("labels: " + string.Join(" | ", GUI.labels));
  }
}
