/*
 * Builds every level and the shared resources in code. Register maps each level name to a builder,
 * adds the two music clips, and makes prefabs that Host.Prefab moves out of the scene into the
 * resources. Each builder starts with Common, which adds a camera and a fade object, then places
 * objects with the helpers below. Stage reads Application.loadedLevelName, which Host.LoadLevel
 * sets before calling the builder, to pick its enemies.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes Unity would load, built in code: only the objects, names, tags, components and fields the scripts look up.
/// Sprites and clips are blank, named after their fields.
/// </summary>
public static class scenes {
  //---ステージごとの敵（左・中・右）---
  static readonly Dictionary<string, string[]> stage_mobs = new Dictionary<string, string[]> {
    {"stage_1-1", new[] {"slime_a", "slime_a", "slime_a"}},
    {"stage_1-2", new[] {"slime_a", "slime_b", "slime_a"}},
    {"stage_1-3", new[] {"slime_b", "slime_a", "slime_c"}},
    {"stage_2-1", new[] {"eye_a", "slime_a", "eye_a"}},
    {"stage_2-2", new[] {"golem_a", "eye_b", "slime_b"}},
    {"stage_2-3", new[] {"slime_c", "time_a", "slime_e"}},
    {"stage_3-1", new[] {"golem_b", "eye_b", "golem_b"}},
    {"stage_3-2", new[] {"time_b", "slime_e", "time_a"}},
    {"stage_3-3", new[] {"golem_b", "wise_a", "time_b"}},
  };
  //---種類ごとの画像のコマ数（chara.csに合わせる）---
  static readonly Dictionary<string, int> sprite_count = new Dictionary<string, int> {
    {"slime_a", 4}, {"slime_b", 4}, {"slime_c", 4}, {"slime_e", 2}, {"eye_a", 8}, {"eye_b", 6},
    {"golem_a", 5}, {"golem_b", 5}, {"time_a", 4}, {"time_b", 4}, {"wise_a", 6},
  };

  //---登録---
  public static void Register() {
    // With this screen and the camera's orthographicSize of 3.2, one world unit is 100 pixels and
    // the view spans x from -2.4 to 2.4 and y from -3.2 to 3.2.
    Screen.width = 480;
    Screen.height = 640;
    Host.levels["title"] = Title;
    Host.levels["option"] = Option;
    Host.levels["help_1"] = Help1;
    Host.levels["help_2"] = Help2;
    // All nine stages share one builder, which tells them apart by the loaded level name.
    foreach (string stage in stage_mobs.Keys) Host.levels[stage] = Stage;
    Host.resources["bgm_title"] = Clip("bgm_title");
    Host.resources["bgm_stage"] = Clip("bgm_stage");
    // Host.Prefab takes each object out of the scene and its scripts out of the wake queue, so a
    // prefab gets no Awake or frame messages of its own.
    Host.Prefab(Make("input_cursor", 0, 0));
    Host.Prefab(Make("damage_effect", 0, 0));
    Host.Prefab(Fire("fire"));
    Host.Prefab(Fire("ice"));
    Host.Prefab(Anime("anime_flame", "se_flame"));
    Host.Prefab(Anime("anime_ice", "se_ice"));
    Host.Prefab(Make("text_win", 0, 0));
    Host.Prefab(Make("text_lose", 0, 0));
    Host.Prefab(Make("text_highscore", 0, 0));
    Host.Prefab(Button("button_retry", "リトライ", 0, 0));
    GameObject result = Make("window_result", 0, 0);
    result.AddComponent<window_result>();
    Host.Prefab(result);
  }

  //---シーン---
  static void Title() {
    Common();
    Make("title", 0, 0).AddComponent<title_control>().se_ok = Clip("se_ok");
    for (int row = 1; row <= 3; row++) {
      for (int col = 1; col <= 3; col++) {
        // Columns 1 to 3 give x of -1.5, 0 and 1.5, and rows 1 to 3 give y of 1.0, -0.2 and -1.4;
        // window_2-3 sits at (1.5, -0.2) and holds stage_2-3.
        GameObject window = Make("window_" + row + "-" + col, (col - 2) * 1.5f, 2.2f - row * 1.2f, "stage");
        Box(window, 1.2f, 0.9f);
        window.AddComponent<window_stage>().stage_num = "stage_" + row + "-" + col;
      }
    }
    // These sit at the y of the second and third rows, at the middle column and left of the first.
    Make("hatena2", 0, -0.2f);
    Make("mstn2", -2f, -0.2f);
    Make("hatena3", 0, -1.4f);
    Make("mstn3", -2f, -1.4f);
    Button("button_option", "オプション", -1.2f, -2.6f);
    Button("button_help", "ヘルプ", 1.2f, -2.6f);
  }

  static void Option() {
    Common();
    option_control control = Make("option", 0, 0).AddComponent<option_control>();
    control.se_ok = Clip("se_ok");
    control.se_cursor = Clip("se_cursor");
    Make("volume_bgm", -1f, 1.6f).AddComponent<window_volume>().kind = "BGM";
    Make("volume_se", -1f, 0.2f).AddComponent<window_volume>().kind = "効果音";
    Button("button_bgm_up", "BGM音量▲", 1.2f, 1.9f);
    Button("button_bgm_down", "BGM音量▼", 1.2f, 1.2f);
    Button("button_se_up", "効果音音量▲", 1.2f, 0.5f);
    Button("button_se_down", "効果音音量▼", 1.2f, -0.2f);
    Button("button_reset", "セーブデータ初期化", 0, -1.4f);
    Button("button_title", "ステージ選択", 0, -2.6f);
  }

  static void Help1() {
    Common();
    Make("help", 0, 0).AddComponent<help_1>().se_ok = Clip("se_ok");
    Make("input_cursor", -0.6f, -1.2f);
    Make("player1", -0.6f, -1.2f);
    Make("player2", 0.6f, -1.2f);
    Make("player3", 1.6f, -0.9f);
    Make("ball", 1.6f, 0.5f);
    HelpButtons();
  }

  static void Help2() {
    Common();
    Make("help", 0, 0).AddComponent<help_2>().se_ok = Clip("se_ok");
    Make("player1", -1.9f, 1.5f);
    Make("player2", 1.65f, -1f);
    HelpButtons();
  }

  // 左・中・右の敵、下にプレイヤー二人、その下に水、三方に壁
  static void Stage() {
    Common();
    stage_control control = Make("stage", 0, 0).AddComponent<stage_control>();
    control.se_ok = Clip("se_ok");
    control.se_cursor = Clip("se_cursor");
    control.me_win = Clip("me_win");
    control.me_lose = Clip("me_lose");
    Chara("player1", "player", "player", 3, -0.6f, -1.2f, 0.6f, 0.3f);
    Chara("player2", "player", "player", 3, 0.6f, -1.2f, 0.6f, 0.3f);
    // A level name missing from stage_mobs throws here.
    string[] mobs = stage_mobs[Application.loadedLevelName];
    for (int i = 0; i < mobs.Length; i++) {
      // Enemies go left to right at x of -0.9, 0 and 0.9.
      chara mob = Chara("mob_" + (i + 1), "mob", mobs[i], 3, (i - 1) * 0.9f, 1.4f, 0.5f, 0.5f);
      // Sprites are named kind_1 to kind_n with n from sprite_count, so eye_a gets eye_a_1 to
      // eye_a_8; ToArray runs the lambda now, while i still indexes this enemy.
      mob.sprites = Enumerable.Range(1, sprite_count[mobs[i]]).Select(n => new Sprite { name = mobs[i] + "_" + n }).ToArray();
    }
    GameObject ball_object = Make("ball", 0, -0.3f, "ball");
    Box(ball_object, 0.2f, 0.2f);
    ball_object.AddComponent<Rigidbody2D>();
    ball b = ball_object.AddComponent<ball>();
    b.start_dx = 60f;
    b.start_dy = 120f;
    b.speedup_num = 5;
    b.se_water = Clip("se_water");
    // Walls 0.4 wide at x of -2.2 and 2.2 leave the inside from -2.0 to 2.0, within the view's
    // edge at 2.4; the top wall's lower edge is at y 2.0.
    Box(Make("wall_left", -2.2f, 0), 0.4f, 6.4f);
    Box(Make("wall_right", 2.2f, 0), 0.4f, 6.4f);
    Box(Make("wall_top", 0, 2.2f), 4.8f, 0.4f);
    // Water is a trigger, so the physics step reports an overlap with it as OnTriggerEnter2D and
    // pushes nothing out; it spans y from -2.8 to -2.0, below the players.
    Box(Make("water", 0, -2.4f, "water"), 4.8f, 0.8f).isTrigger = true;
    Button("button_start", "戦闘開始", -1.2f, 2.9f);
    Button("button_title", "ステージ選択", 1.2f, 2.9f);
  }

  //---部品---
  static void Common() {
    GameObject cam = new GameObject("Main Camera");
    cam.tag = "MainCamera";
    cam.transform.position = new Vector3(0, 0, -10);
    // Camera.main finds this camera by its MainCamera tag; orthographicSize is half the visible
    // height in world units.
    cam.AddComponent<Camera>().orthographicSize = 3.2f;
    cam.AddComponent<camera>();
    // Every level builds its own fade; fade_control's Awake keeps the first one across loads and
    // destroys later copies.
    GameObject fade = new GameObject("fade");
    fade.AddComponent<AudioSource>();
    fade.AddComponent<fade_control>();
  }

  static GameObject Make(string name, float x, float y, string tag = "Untagged") {
    GameObject go = new GameObject(name);
    go.tag = tag;
    go.transform.position = new Vector3(x, y, 0);
    // Every made object gets a sprite named after itself.
    go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
    return go;
  }

  static Collider2D Box(GameObject go, float width, float height) {
    Collider2D box = go.AddComponent<Collider2D>();
    box.size = new Vector2(width, height);
    return box;
  }

  static AudioClip Clip(string name) {
    return new AudioClip { name = name };
  }

  static GameObject Button(string name, string text, float x, float y) {
    GameObject go = Make(name, x, y, "button");
    Box(go, 1.6f, 0.5f);
    go.AddComponent<button>().text = text;
    return go;
  }

  static void HelpButtons() {
    Button("button_title", "タイトル", -1.2f, -2.7f);
    Button("button_page", "ページ", 1.2f, -2.7f);
  }

  static GameObject Fire(string name) {
    GameObject go = Make(name, 0, 0, name);
    Box(go, 0.2f, 0.2f).isTrigger = true;
    go.AddComponent<fire>();
    return go;
  }

  static GameObject Anime(string name, string se) {
    GameObject go = Make(name, 0, 0);
    anime a = go.AddComponent<anime>();
    a.se_start = Clip(se);
    a.volume = 0.5f;
    Animation flash = go.AddComponent<Animation>();
    // The stub's frame loop calls OnAnimationFinish on the object's scripts once 0.5 s has passed,
    // about 25 frames at 0.02 s each.
    flash.length = 0.5f;
    flash.functionName = "OnAnimationFinish";
    return go;
  }

  /// <summary>
  /// Returns the chara so Stage can set enemy sprites; every character gets the same hit and attack
  /// sounds.
  /// </summary>
  static chara Chara(string name, string tag, string kind, int hp, float x, float y, float width, float height) {
    GameObject go = Make(name, x, y, tag);
    Box(go, width, height);
    go.AddComponent<Rigidbody2D>();
    chara c = go.AddComponent<chara>();
    c.kind = kind;
    c.hp = hp;
    c.se_hit = Clip("se_hit");
    c.se_attack = Clip("se_attack");
    return c;
  }
}
