/*
 * Runs the title screen. On start it reads saved stage records from PlayerPrefs to decide whether
 * the stage 2 and stage 3 groups can be chosen. Each frame it turns a left click into a sound and
 * a fade_control.LoadScene call. Start removes either the hatena or the mstn object for each group
 * and sets window_stage.enable to false on locked windows. Update later checks that flag and
 * ignores those windows. Clicks are skipped entirely while fade_control.fade_doing is set.
 */
using UnityEngine;

/// <summary>
/// タイトルの操作
/// </summary>
public class title_control : MonoBehaviour {

  //---inspector参照---
  public AudioClip se_ok;							//決定音

  //---関数---
  // Use this for initialization
  void Start () {
    //ステージ2が選択可能ならヒントを消す
    if(PlayerPrefs.GetInt("stage_1-1") > 0 && PlayerPrefs.GetInt("stage_1-2") > 0 && PlayerPrefs.GetInt("stage_1-3") > 0){
      // PlayerPrefs.GetInt returns 0 for a missing key, so a stage counts only once a value above
      // zero has been saved. All three of stage_1-1, 1-2 and 1-3 must pass.
      Destroy(GameObject.Find("hatena2"));
    }
    else{
      Destroy(GameObject.Find("mstn2"));
      // Locked windows stay visible and clickable in the scene. Only this flag, checked in Update,
      // blocks the sound and the load.
      GameObject.Find("window_2-1").GetComponent<window_stage>().enable = false;
      GameObject.Find("window_2-2").GetComponent<window_stage>().enable = false;
      GameObject.Find("window_2-3").GetComponent<window_stage>().enable = false;
    }
    //ステージ3が選択可能ならヒントを消す
    if(PlayerPrefs.GetInt("stage_2-1") > 0 && PlayerPrefs.GetInt("stage_2-2") > 0 && PlayerPrefs.GetInt("stage_2-3") > 0){
      Destroy(GameObject.Find("hatena3"));
    }
    else{
      Destroy(GameObject.Find("mstn3"));
      GameObject.Find("window_3-1").GetComponent<window_stage>().enable = false;
      GameObject.Find("window_3-2").GetComponent<window_stage>().enable = false;
      GameObject.Find("window_3-3").GetComponent<window_stage>().enable = false;
    }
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
      // OverlapPoint returns a single collider, so where colliders overlap only one is handled. A
      // click on empty space gives null and does nothing.
      Collider2D hit_collider = Physics2D.OverlapPoint(click_pos);
      if(hit_collider != null){
        //ゲームステージを押したらフェードしてステージシーンを呼ぶ
        if(hit_collider.gameObject.tag == "stage"){
          if(hit_collider.GetComponent<window_stage>().enable){
            AudioSource.PlayClipAtPoint(se_ok,Vector3.zero,fade_control.GetVolumeSE(0.5f));
            string stage_num = hit_collider.gameObject.GetComponent<window_stage>().stage_num;
            // The clicked window's own stage_num string is what gets passed on, so each stage
            // window carries its target.
            fade_control.LoadScene(stage_num,"bgm_stage",1f);
          }
        }
        //ボタンを押したらフェードして別シーンを呼ぶ
        else if(hit_collider.gameObject.tag == "button"){
          // The sound plays for any button-tagged object, before its name is compared.
          AudioSource.PlayClipAtPoint(se_ok,Vector3.zero,fade_control.GetVolumeSE(0.5f));
          //オプションボタンを押した
          if(hit_collider.gameObject.name == "button_option"){
            fade_control.LoadScene("option","bgm_title",0.6f);
          }
          //ヘルプボタンを押した
          if(hit_collider.gameObject.name == "button_help"){
            fade_control.LoadScene("help_1","bgm_title",0.6f);
          }
        }
      }
    }
  }
}
