/*
 * Handles clicks on the option screen, and does nothing while a fade is running. The clicked
 * button is identified by the text on its button component, except the reset button, which is
 * identified by its object name. The matching action changes PlayerPrefs or loads the title scene.
 * Volumes are stored as integers from 0 to 4, and wiping the save takes two clicks tracked by
 * reset_step.
 */
using UnityEngine;

/// <summary>
/// オプション画面の操作
/// </summary>
public class option_control : MonoBehaviour {
  //---inspector参照---
  public AudioClip se_ok;							//決定音
  public AudioClip se_cursor;							//ボタン音
  /// <summary>
  /// 0 until the reset button is first clicked, 1 while waiting for confirmation, and 2 after the
  /// prefs are wiped; it starts at 0 for each new instance.
  /// </summary>
  private int reset_step;							//リセット確認

  //---関数---
  // Use this for initialization
  void Start () {
  }

  // Update is called once per frame
  void Update () {
    //フェード中は操作しない
    if(fade_control.fade_doing){
      return;
    }
    //---クリック判定---
    if(Input.GetMouseButtonDown(0)){
      //クリックチェック
      Vector2 click_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
      Collider2D hit_collider = Physics2D.OverlapPoint(click_pos);
      //ボタンを押したらクリック動作
      if(hit_collider != null && hit_collider.gameObject.tag == "button"){
        // Branches that play their own sound or stay silent clear this flag. A volume click
        // already at its limit leaves it set, so that click still plays the OK sound.
        bool se_ok_flag = true;
        string button_text = hit_collider.gameObject.GetComponent<button>().text;
        //BGM音量▲を押した
        if(button_text == "BGM音量▲"){
          if(PlayerPrefs.GetInt("BGM_VOLUME") < 4){
            PlayerPrefs.SetInt("BGM_VOLUME",PlayerPrefs.GetInt("BGM_VOLUME") + 1);
            fade_control.SetVolumeBGM(-1f);
          }
        }
        //BGM音量▼を押した
        else if(button_text == "BGM音量▼"){
          if(PlayerPrefs.GetInt("BGM_VOLUME") > 0){
            PlayerPrefs.SetInt("BGM_VOLUME",PlayerPrefs.GetInt("BGM_VOLUME") - 1);
            fade_control.SetVolumeBGM(-1f);
          }
        }
        //効果音音量▲を押した
        else if(button_text == "効果音音量▲"){
          if(PlayerPrefs.GetInt("SE_VOLUME") < 4){
            PlayerPrefs.SetInt("SE_VOLUME",PlayerPrefs.GetInt("SE_VOLUME") + 1);
          }
        }
        //効果音音量▼を押した
        else if(button_text == "効果音音量▼"){
          if(PlayerPrefs.GetInt("SE_VOLUME") > 0){
            PlayerPrefs.SetInt("SE_VOLUME",PlayerPrefs.GetInt("SE_VOLUME") - 1);
          }
        }
        //ステージ選択を押した
        else if(button_text == "ステージ選択"){
          fade_control.LoadScene("title","bgm_title",0.6f);
        }
        else if(hit_collider.gameObject.name == "button_reset"){
          if(reset_step == 0){
            AudioSource.PlayClipAtPoint(se_cursor,Vector3.zero,fade_control.GetVolumeSE(1f));
            se_ok_flag = false;
            hit_collider.gameObject.GetComponent<button>().text = "【確認】初期化を実行する";
            reset_step = 1;
          }
          else if(reset_step == 1){
            //音量だけ保存する
            int bgm_vol = PlayerPrefs.GetInt("BGM_VOLUME");
            int se_vol = PlayerPrefs.GetInt("SE_VOLUME");
            // Deletes every key, including stage high scores, then restores the two volumes read
            // just above so the sound settings survive the reset.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("BGM_VOLUME",bgm_vol);
            PlayerPrefs.SetInt("SE_VOLUME",se_vol);
            PlayerPrefs.SetInt("INIT",1);
            hit_collider.gameObject.GetComponent<button>().text = "セーブデータを初期化しました";
            reset_step = 2;
          }
          else{
            // Once the wipe is done, further clicks do nothing and play no sound.
            se_ok_flag = false;
          }
        }
        if(se_ok_flag){
          AudioSource.PlayClipAtPoint(se_ok,Vector3.zero,fade_control.GetVolumeSE(0.5f));
        }
      }
    }
  }
}
