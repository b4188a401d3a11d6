/*
 * Shows one volume setting, with the kind string as a caption above a word for the saved level.
 * The level is read from PlayerPrefs on every OnGUI call.
 */
using UnityEngine;

public class window_volume : MonoBehaviour {
  public string kind;							//音量の種類
  private GUIStyle style_caption;					//GUIのスタイル（見出し字用）
  private GUIStyle style_volume;					//GUIのスタイル（数値用）
  private string[] volume_name = {"無音","小","中","大","最大"};	//名称

  // Use this for initialization
  void Start () {
    style_caption = new GUIStyle();
    // Sizes scale with camera pixel height, e.g. 1080 / 24 = 45 and 1080 / 22 = 49.
    style_caption.fontSize = (int)Camera.main.pixelHeight / 24;
    style_caption.alignment = TextAnchor.MiddleCenter;
    style_caption.normal.textColor = new Color(0.3f,0.3f,0.8f);
    style_volume = new GUIStyle();
    style_volume.fontSize = (int)Camera.main.pixelHeight / 22;
    style_volume.alignment = TextAnchor.MiddleCenter;
    style_volume.normal.textColor = new Color(1.0f,0.3f,0.0f);
  }
  
  // Update is called once per frame
  void Update () {
  }
  
  void OnGUI () {
    //フェード中の表示をしない
    if(fade_control.fade_doing){
      return;
    }
    //見出し
    Vector2 pos = Camera.main.WorldToScreenPoint(this.transform.position);
    float screen_rate = fade_control.GetScreenSizeRate();				//現在の解像度の比率
    // The caption rectangle sits 30 scaled pixels above the object's screen point, and the value
    // rectangle sits directly at it.
    GUI.Label (new Rect (pos.x-(60f*screen_rate), Screen.height-pos.y-(30f*screen_rate), 120f*screen_rate, 30f*screen_rate), kind, style_caption);
    //音量
    int volume_num = 0;
    // Only the exact strings BGM and 効果音 select a key. Any other kind keeps index 0.
    if(kind == "BGM"){
      volume_num = PlayerPrefs.GetInt("BGM_VOLUME");
    }
    if(kind == "効果音"){
      volume_num = PlayerPrefs.GetInt("SE_VOLUME");
    }
    // The saved value indexes volume_name directly, so it must be 0 to 4. Anything else throws
    // IndexOutOfRangeException.
    GUI.Label (new Rect(pos.x-(60f*screen_rate), Screen.height-pos.y, 120f*screen_rate, 30f*screen_rate), volume_name[volume_num], style_volume);
  }
}
