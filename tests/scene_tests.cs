/*
 * Plays whole scenes through program.Start and program.Run, giving command lines such as click,
 * drag and wait. Afterwards the tests check levels, saved scores, volumes, drawn labels and
 * objects. Run keeps stepping while a fade runs, so each assertion sees the level a click leads
 * to. Battle loads a stage directly and presses its start button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job from a click to its result, through the scenes as example/ builds them.
/// </summary>
public class scene_tests {
  /// <summary>
  /// The title test asserts on title objects at once, so program.Start must leave the title level
  /// loaded.
  /// </summary>
  public scene_tests() {
    program.Start();
  }

  static void Run(string line) {
    program.Run(line);
    while (fade_control.fade_doing) Host.Step();
  }

  static GameObject Find(string name) { return GameObject.Find(name); }
  static chara Chara(string name) { return Find(name).GetComponent<chara>(); }
  static AudioSource Music() { return Find("fade").GetComponent<AudioSource>(); }
  static void Frames(int n) { for (int i = 0; i < n; i++) Host.Step(); }

  static void Battle(string stage) {
    Application.LoadLevel(stage);
    Host.Step();
    Run("click button_start");
  }

  [Fact]
  public void Title_opens_a_row_when_the_row_before_is_cleared() {
    Assert.Equal((true, false), ((bool)Find("hatena2"), (bool)Find("mstn2")));
    Run("click window_2-1");
    Assert.Equal("title", Application.loadedLevelName);
    // The scores are written straight into PlayerPrefs. The title is then left and loaded again
    // through the option screen so it reads them.
    foreach (string stage in new[] {"stage_1-1", "stage_1-2", "stage_1-3"}) PlayerPrefs.SetInt(stage, 50);
    Run("click button_option");
    Assert.Equal("option", Application.loadedLevelName);
    Run("click button_title");
    // Clearing row 1 opens row 2, with hatena2 gone and mstn2 shown. Row 3 shows hatena3, and its
    // window stays not selectable.
    Assert.Equal((false, true, true), ((bool)Find("hatena2"), (bool)Find("mstn2"), (bool)Find("hatena3")));
    Assert.False(Find("window_3-1").GetComponent<window_stage>().enable);
    Run("click window_2-1");
    Assert.Equal(("stage_2-1", "bgm_stage", true), (Application.loadedLevelName, Music().clip.name, Music().isPlaying));
  }

  [Fact]
  public void Options_set_the_volumes_within_0_to_4_and_reset_keeps_them() {
    Run("click button_option");
    // From the default 2, three ups stop at 4 (volume 0.6) and five downs stop at 0 (volume 0), so
    // clicks past either end change nothing.
    for (int i = 0; i < 3; i++) Run("click button_bgm_up");
    Assert.Equal((4, 0.6f), (PlayerPrefs.GetInt("BGM_VOLUME"), Music().volume));
    for (int i = 0; i < 5; i++) Run("click button_bgm_down");
    Assert.Equal((0, 0f), (PlayerPrefs.GetInt("BGM_VOLUME"), Music().volume));
    for (int i = 0; i < 3; i++) Run("click button_se_up");
    Assert.Equal(4, PlayerPrefs.GetInt("SE_VOLUME"));
    Assert.Equal(new[] {"BGM", "無音", "効果音", "最大"}, GUI.labels.Take(4));
    for (int i = 0; i < 5; i++) Run("click button_se_down");
    Assert.Equal(0, PlayerPrefs.GetInt("SE_VOLUME"));
    PlayerPrefs.SetInt("stage_1-1", 80);
    // One reset click keeps the stage score. The second click leaves only the two volume settings
    // and INIT.
    Run("click button_reset");
    Assert.Equal(80, PlayerPrefs.GetInt("stage_1-1"));
    Run("click button_reset");
    Assert.Equal(new[] {"BGM_VOLUME", "INIT", "SE_VOLUME"}, PlayerPrefs.values.Keys);
    Run("click button_title");
    Assert.Equal("title", Application.loadedLevelName);
  }

  [Fact]
  public void Help_pages_turn_and_go_back_to_the_title() {
    Run("click button_help");
    // The page button alternates between help_1 and help_2.
    Run("click button_page");
    Assert.Equal("help_2", Application.loadedLevelName);
    Run("wait 1");
    Run("click button_page");
    Assert.Equal("help_1", Application.loadedLevelName);
    Run("click button_title");
    Assert.Equal("title", Application.loadedLevelName);
  }

  [Fact]
  public void Stage_hands_control_before_the_battle_and_drags_within_the_clamps() {
    Run("click window_1-1");
    // Choosing player2 before the start gives it input and puts the input cursor at x 0.6. After
    // the start the button is gone, and a drag of 3, 0 stops at the clamped point (1.5, -0.9).
    Run("click player2");
    Assert.Equal((false, true), (Chara("player1").input_player, Chara("player2").input_player));
    Assert.Equal(0.6f, Find("input_cursor(Clone)").transform.position.x);
    Run("click button_start");
    Assert.False(Find("button_start"));
    Run("drag player2 3 0");
    Assert.Equal((1.5f, -0.9f), (Find("player2").transform.position.x, Find("player2").transform.position.y));
  }

  [Fact]
  public void A_win_scores_the_hp_left_and_balls_lost_and_keeps_only_a_higher_score() {
    PlayerPrefs.SetInt("stage_1-1", 60);
    // Over two rounds on stage_1-1, with 60 saved, hp_total 3 and two lost balls, clearing every
    // mob gives 65 within two frames and stops the music. Only the first round beats the saved
    // score, so only it shows the high-score text.
    for (int round = 0; round < 2; round++) {
      if (round == 0) Battle("stage_1-1"); else { Run("click button_retry"); Run("click button_start"); }
      stage_control.hp_total = 3;
      stage_control.ball_lost_count = 2;
      foreach (GameObject mob in GameObject.FindGameObjectsWithTag("mob")) Object.Destroy(mob);
      Frames(2);
      Assert.Equal((3, 65, false), (stage_control.damage_count, stage_control.score, Music().isPlaying));
      Assert.Equal(new[] {"ボール落下", "2回", "ダメージ", "3pt", "クリア評価", "65%"}, GUI.labels.Skip(2));
      Assert.Equal(65, PlayerPrefs.GetInt("stage_1-1"));
      Assert.Equal(round == 0, (bool)Find("text_highscore(Clone)"));
    }
  }

  [Fact]
  public void A_loss_shows_lose_and_retry_reloads_the_stage() {
    Battle("stage_1-2");
    // Losing both players shows the lose text and plays me_lose. Retry reloads the same stage with
    // players and music.
    Object.Destroy(Find("player1"));
    Object.Destroy(Find("player2"));
    Frames(2);
    Assert.True(Find("text_lose(Clone)"));
    Assert.Contains(AudioSource.played, s => s.clip == "me_lose");
    Run("click button_retry");
    Assert.Equal(("stage_1-2", true, true), (Application.loadedLevelName, (bool)Find("player1"), Music().isPlaying));
  }

  [Fact]
  public void The_ball_in_the_water_counts_a_loss_and_comes_back() {
    Battle("stage_1-1");
    GameObject ball_object = Find("ball");
    // A ball moving down at (1.8, -1.8) counts as lost within 3 frames and is hidden. It shows
    // again after 175 to 178 frames, about 3.5 seconds, at (0, -0.3) and moving up.
    ball_object.transform.position = new Vector3(1.8f, -1.8f, 0);
    ball_object.rigidbody2D.velocity = new Vector2(0, -2f);
    Frames(3);
    Assert.Equal((1, false), (stage_control.ball_lost_count, ball_object.renderer.enabled));
    int frames = 3;
    for (; frames < 300 && !ball_object.renderer.enabled; frames++) Host.Step();
    Assert.InRange(frames, 175, 178);
    Assert.Equal((0f, -0.3f), (ball_object.transform.position.x, ball_object.transform.position.y));
    Assert.True(ball_object.rigidbody2D.velocity.y > 0);
  }

  [Fact]
  public void Chara_damage_fire_ice_and_skills() {
    Battle("stage_1-3");
    // With the ball removed, only the throws act. After 240 frames (4.8 seconds) nothing has been
    // thrown, and by 255 frames (5.1 seconds) there is one fire and one ice.
    Object.Destroy(Find("ball"));
    //スライムB・Cは5秒ごとに投げる
    Frames(240);
    Assert.Empty(GameObject.FindGameObjectsWithTag("fire").Concat(GameObject.FindGameObjectsWithTag("ice")));
    Frames(15);
    GameObject[] thrown = {GameObject.FindGameObjectsWithTag("fire").Single(), GameObject.FindGameObjectsWithTag("ice").Single()};
    foreach (GameObject shot in thrown) Object.Destroy(shot);
    //火の玉はスライムBに効かない、氷は4、0で消える
    foreach (string skill in new[] {"fire", "ice"}) {
      // Each shot starts at (-1.2, 2) and falls at dy -1.5, and is gone within 10 frames. mob_1 is
      // left at hp 3, waiting 1 to 5 frames, and has been removed 5 frames later.
      GameObject shot = (GameObject)Object.Instantiate(Resources.Load(skill), new Vector3(-1.2f, 2f, 0), Quaternion.identity);
      shot.GetComponent<fire>().dy = -1.5f;
      Frames(10);
      Assert.False(shot);
    }
    Assert.Equal(3, Chara("mob_1").hp);
    Assert.InRange(Chara("mob_1").damage_wait, 1, 5);
    Frames(5);
    Assert.False(Find("mob_1"));
    //プレイヤーのダメージは共通体力から
    GameObject hit = (GameObject)Object.Instantiate(Resources.Load("fire"), new Vector3(-0.6f, -0.7f, 0), Quaternion.identity);
    hit.GetComponent<fire>().dy = -1.5f;
    Frames(15);
    // A fire landing on player1 leaves player1's hp at 2 and hp_total at 5. The flame animation it
    // starts is gone 25 frames later.
    Assert.Equal((2, 5), (Chara("player1").hp, stage_control.hp_total));
    Assert.True(Find("anime_flame(Clone)"));
    Frames(25);
    Assert.False(Find("anime_flame(Clone)"));
  }
}
