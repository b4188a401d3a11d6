/*
 * Keeps one fade object alive across level loads to darken the screen between levels and to play
 * the music. LoadScene starts a fade to black; at full black Update loads the level, switches the
 * music and fades back in, and fade_doing stays true until the screen is clear. The static methods
 * go through instance, so a first Awake must have run before they are called.
 */
using UnityEngine;

/// <summary>
/// フェードとBGMの管理（各シーンのfadeに置く）
/// </summary>
public class fade_control : MonoBehaviour {
  //---静的---
  public static bool fade_doing;					//フェード中
  private static fade_control instance;					//常駐するフェード

  //---プライベート---
  private AudioSource bgm;						//BGM
  private float bgm_volume;						//BGMの基本音量
  private float alpha;							//暗さ（0～1）
  private int fade_step;						//0:なし 1:暗転 2:明転
  private string next_scene;						//次のシーン
  private string next_bgm;						//次のBGM
  private float next_volume;						//次のBGMの音量

  //---関数---
  void Awake () {
    //二つ目以降は消す
    if(instance != null){
      Destroy(gameObject);
      return;
    }
    instance = this;
    fade_doing = false;
    DontDestroyOnLoad(gameObject);
    //初回起動なら音量を中にする
    if(PlayerPrefs.GetInt("INIT") == 0){
      // Settings are steps out of 4, so 2 gives half volume.
      PlayerPrefs.SetInt("BGM_VOLUME",2);
      PlayerPrefs.SetInt("SE_VOLUME",2);
      PlayerPrefs.SetInt("INIT",1);
    }
    bgm = GetComponent<AudioSource>();
    // 0.6 at step 2 gives the source a volume of 0.3.
    PlayBGM("bgm_title",0.6f);
  }

  void Update () {
    //暗転が終わったらシーンを呼ぶ
    if(fade_step == 1){
      // 0.04 a frame at 0.02 s, so darkening and lightening each take 25 frames, half a second.
      alpha += 2f * Time.deltaTime;
      if(alpha >= 1f){
        alpha = 1f;
        Application.LoadLevel(next_scene);
        PlayBGM(next_bgm,next_volume);
        fade_step = 2;
      }
    }
    //明転が終わったら操作できる
    else if(fade_step == 2){
      alpha -= 2f * Time.deltaTime;
      if(alpha <= 0f){
        alpha = 0f;
        fade_step = 0;
        fade_doing = false;
      }
    }
  }

  void OnGUI () {
    //画面を黒で覆う
    if(alpha > 0f){
      GUI.color = new Color(0f,0f,0f,alpha);
      GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),Texture2D.whiteTexture);
      GUI.color = new Color(1f,1f,1f);
    }
  }

  //BGMを鳴らす（同じ曲が鳴っていればそのまま）
  void PlayBGM(string bgm_name, float volume){
    AudioClip clip = (AudioClip)Resources.Load(bgm_name);
    // A clip already playing keeps its old volume, since SetVolumeBGM is skipped.
    if(bgm.clip == clip && bgm.isPlaying){
      return;
    }
    bgm.clip = clip;
    SetVolumeBGM(volume);
    bgm.Play();
  }

  //フェードしてシーンを呼ぶ
  public static void LoadScene(string scene, string bgm_name, float volume){
    fade_doing = true;
    instance.next_scene = scene;
    instance.next_bgm = bgm_name;
    instance.next_volume = volume;
    instance.fade_step = 1;
  }

  //今のシーンをBGMごとやり直す
  public static void ReStartScene(){
    LoadScene(Application.loadedLevelName,instance.bgm.clip.name,instance.bgm_volume);
  }

  //BGMを止める
  public static void StopBGM(){
    instance.bgm.Stop();
  }

  //BGM音量（-1なら基本音量のまま、設定の段階を反映）
  public static void SetVolumeBGM(float volume){
    if(volume >= 0f){
      instance.bgm_volume = volume;
    }
    // Base 0.6 plays at 0.6 at step 4 and is silent at step 0; passing -1 reapplies a changed
    // setting to the stored base.
    instance.bgm.volume = instance.bgm_volume * PlayerPrefs.GetInt("BGM_VOLUME") / 4f;
  }

  //効果音音量（設定の段階を反映）
  public static float GetVolumeSE(float volume){
    return volume * PlayerPrefs.GetInt("SE_VOLUME") / 4f;
  }

  //画面の大きさの比率（480×640基準）
  public static float GetScreenSizeRate(){
    // A camera 640 pixels high gives 1.
    return Camera.main.pixelHeight / 640f;
  }
}
