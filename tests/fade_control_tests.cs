/*
 * Drives fade_control through the stub host, loading one level builder under two names and
 * stepping frames until the fade ends. Test parallelization is disabled because Host, PlayerPrefs
 * and fade_control's fade_doing are static, and each test's constructor resets them.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// fade_control as every scene uses it: two small levels of its own, each with a camera and the fade object.
/// </summary>
public class fade_control_tests {
  AudioSource music;

  /// <summary>
  /// LoadLevel runs Awake and the single Step runs Start, so the fade script has set up its music
  /// before any test reads the AudioSource.
  /// </summary>
  public fade_control_tests() {
    Host.Reset();
    Screen.width = 480;
    Screen.height = 640;
    Host.resources["bgm_title"] = new AudioClip { name = "bgm_title" };
    Host.resources["bgm_stage"] = new AudioClip { name = "bgm_stage" };
    Host.levels["a"] = Level;
    Host.levels["b"] = Level;
    Application.LoadLevel("a");
    Host.Step();
    music = GameObject.Find("fade").GetComponent<AudioSource>();
  }

  static void Level() {
    GameObject cam = new GameObject("Main Camera");
    cam.tag = "MainCamera";
    cam.AddComponent<Camera>().orthographicSize = 3.2f;
    GameObject fade = new GameObject("fade");
    fade.AddComponent<AudioSource>();
    fade.AddComponent<fade_control>();
  }

  /// <summary>
  /// Steps frames until the fade-out, the load and the fade-in have all finished.
  /// </summary>
  static void Go(string scene, string bgm, float volume) {
    fade_control.LoadScene(scene, bgm, volume);
    while (fade_control.fade_doing) Host.Step();
  }

  [Fact]
  public void LoadScene_fades_out_loads_half_way_and_fades_in() {
    fade_control.LoadScene("b", "bgm_title", 0.6f);
    int frames = 0;
    for (; Application.loadedLevelName == "a"; frames++) {
      Assert.True(fade_control.fade_doing);
      Host.Step();
    }
    // At 0.02 seconds a frame, 24 to 27 frames puts the load at about half a second, and 48 to 54
    // frames puts the whole change at about a second.
    Assert.InRange(frames, 24, 27);
    for (; fade_control.fade_doing; frames++) Host.Step();
    Assert.InRange(frames, 48, 54);
    // Both levels build a fade object, so exactly one must be left in the scene after the load.
    Assert.Single(Host.scene, o => o.name == "fade");
  }

  [Fact]
  public void Music_changes_only_for_another_clip_or_after_a_stop() {
    Assert.Equal(("bgm_title", 0.3f), (music.clip.name, music.volume));
    // Loading with the clip already playing keeps it at 0.3, even though the call asks for 1.
    Go("b", "bgm_title", 1f);
    Assert.Equal(("bgm_title", 0.3f), (music.clip.name, music.volume));
    Go("a", "bgm_stage", 1f);
    Assert.Equal(("bgm_stage", 0.5f, true), (music.clip.name, music.volume, music.isPlaying));
    // ReStartScene must reload the current level and start the stopped clip again at its earlier
    // volume.
    fade_control.StopBGM();
    Assert.False(music.isPlaying);
    fade_control.ReStartScene();
    while (fade_control.fade_doing) Host.Step();
    Assert.Equal(("a", "bgm_stage", 0.5f, true), (Application.loadedLevelName, music.clip.name, music.volume, music.isPlaying));
  }

  [Fact]
  public void Volumes_follow_the_settings() {
    PlayerPrefs.SetInt("BGM_VOLUME", 4);
    // With the BGM setting at 4, the music volume is 0.6. With the SE setting at the default 2, a
    // base of 0.5 gives 0.25. With the SE setting at 0, the result is 0.
    fade_control.SetVolumeBGM(-1f);
    Assert.Equal(0.6f, music.volume, 4);
    Assert.Equal(0.25f, fade_control.GetVolumeSE(0.5f));
    PlayerPrefs.SetInt("SE_VOLUME", 0);
    Assert.Equal(0f, fade_control.GetVolumeSE(0.5f));
  }

  [Fact]
  public void INIT_sets_the_volumes_on_the_first_start_only() {
    // The first load, with INIT unset, writes both settings as 2 and INIT as 1. When INIT is
    // already 1, the settings are left unwritten and read as 0.
    Assert.Equal((2, 2, 1), (PlayerPrefs.GetInt("BGM_VOLUME"), PlayerPrefs.GetInt("SE_VOLUME"), PlayerPrefs.GetInt("INIT")));
    Host.Reset();
    PlayerPrefs.SetInt("INIT", 1);
    Application.LoadLevel("a");
    Assert.Equal(0, PlayerPrefs.GetInt("BGM_VOLUME"));
  }

  [Fact]
  public void Button_Click_flashes_grey_for_a_tenth_of_a_second() {
    // One Step runs Start before Click. The red channel is 0.5 one frame after the click and is
    // back to 1 within six more frames, 0.12 seconds.
    GameObject go = new GameObject("button_a");
    go.AddComponent<SpriteRenderer>();
    button b = go.AddComponent<button>();
    Host.Step();
    b.Click();
    Host.Step();
    Assert.Equal(0.5f, go.renderer.material.color.r);
    for (int i = 0; i < 6; i++) Host.Step();
    Assert.Equal(1f, go.renderer.material.color.r);
  }
}
