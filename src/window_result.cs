/*
 * Draws a result panel with IMGUI. It has three rows, each with a left caption and a right-aligned
 * value taken from stage_control's static ball_lost_count, damage_count and score. Start builds
 * the two styles once. OnGUI then places every row relative to this object's world position.
 */
using UnityEngine;

public class window_result : MonoBehaviour {
  private GUIStyle style_left;						//GUIのスタイル（左用）
  private GUIStyle style_right;						//GUIのスタイル（右用）

  // Use this for initialization
  void Start () {
    style_left = new GUIStyle();
    // Font size follows the camera's pixel height, e.g. 1080 / 27 = 40 pixels.
    style_left.fontSize = (int)Camera.main.pixelHeight / 27;
    style_left.alignment = TextAnchor.MiddleLeft;
    style_left.normal.textColor = new Color(0.3f,0.3f,0.8f);
    style_right = new GUIStyle();
    style_right.fontSize = (int)Camera.main.pixelHeight / 27;
    style_right.alignment = TextAnchor.MiddleRight;
    style_right.normal.textColor = new Color(1.0f,0.5f,0.2f);
  }
  
  // Update is called once per frame
  void Update () {
  }
  
  void OnGUI () {
    //フェード中の表示をしない
    if(fade_control.fade_doing){
      return;
    }
    //各文
    Vector2 pos;
    float screen_rate = fade_control.GetScreenSizeRate();				//現在の解像度の比率
    // Each row is offset in world units from the object and converted to screen space. GUI
    // rectangles count y from the top, so it is flipped with Screen.height - pos.y.
    pos = Camera.main.WorldToScreenPoint(this.transform.position + new Vector3(0f,0.93f,0f));
    // With screen_rate 1 the 134-wide rectangle spans pos.x-67 to pos.x+67, centred on the point.
    GUI.Label (new Rect (pos.x-(67f*screen_rate), Screen.height-pos.y, 134f*screen_rate, 35f*screen_rate), "ボール落下",style_left);
    // The rectangle is the same as the caption's. Only the right-aligned style moves the value to
    // the other edge.
    GUI.Label (new Rect (pos.x-(67f*screen_rate), Screen.height-pos.y, 134f*screen_rate, 35f*screen_rate), stage_control.ball_lost_count + "回",style_right);
    pos = Camera.main.WorldToScreenPoint(this.transform.position + new Vector3(0f,0.43f,0f));
    GUI.Label (new Rect (pos.x-(67f*screen_rate), Screen.height-pos.y, 134f*screen_rate, 35f*screen_rate), "ダメージ",style_left);
    GUI.Label (new Rect (pos.x-(67f*screen_rate), Screen.height-pos.y, 134f*screen_rate, 35f*screen_rate), stage_control.damage_count + "pt",style_right);
    pos = Camera.main.WorldToScreenPoint(this.transform.position + new Vector3(0f,-0.07f,0f));
    GUI.Label (new Rect (pos.x-(67f*screen_rate), Screen.height-pos.y, 134f*screen_rate, 35f*screen_rate), "クリア評価",style_left);
    GUI.Label (new Rect (pos.x-(67f*screen_rate), Screen.height-pos.y, 134f*screen_rate, 35f*screen_rate), stage_control.score + "%",style_right);
  }
}
