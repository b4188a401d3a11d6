/*
 * Runs a stage. Start adds up the HP of every player-tagged character and gives player1 input,
 * marked by a cursor. Update is skipped during fades; otherwise it checks for a win or loss, then
 * routes clicks to buttons or characters. Before the fight starts, clicking a character chooses
 * which one takes input. After it starts, pressing on that character drags it inside a fixed box
 * until the mouse is released. game_stop and move_select expose the match state and drag state as
 * static values.
 */
using UnityEngine;

/// <summary>
/// ステージ画面の操作
/// </summary>
public class stage_control : MonoBehaviour {
  //---プライベート参照---
  private GameObject moveObject;					//動かすキャラクタ

  //---静的---
  public static bool game_stop = true;					//試合中断
  public static bool move_select;					//移動先指定中

  //---inspector参照---
  public AudioClip se_ok;							//決定音
  public AudioClip se_cursor;							//ボタン音
  public AudioClip me_win;							//勝利音
  public AudioClip me_lose;							//敗北音

  //---プライベート---
  private bool flag_start;							//戦闘開始フラグ
  private bool flag_lose;							//負けフラグ
  private bool flag_win;							//勝ちフラグ
  /// <summary>
  /// Starts at 0 and is summed in Start; the score uses it as the denominator of the HP ratio.
  /// </summary>
  private int max_hp_total;							//最大体力（プレイヤー）
  private GameObject inputCursor;						//操作カーソル

  //---静的---
  public static int hp_total;							//現在体力（プレイヤー）
  public static int ball_lost_count;					//ボールを落とした回数
  public static int score;							//クリア評価
  public static int damage_count;						//ダメージ

  //---関数---
  // Use this for initialization
  void Start () {
    //関連変数初期化
    move_select = false;
    game_stop = true;
    ball_lost_count = 0;
    GameObject[] charas = GameObject.FindGameObjectsWithTag("player");
    foreach(GameObject chara in charas){
      max_hp_total += chara.GetComponent<chara>().hp;
    }
    // Static fields keep their values across scene loads, so these are reset here. score and
    // damage_count are written only on a win.
    hp_total = max_hp_total;
    //操作カーソル設置
    inputCursor = (GameObject)Instantiate(Resources.Load("input_cursor"),GameObject.Find("player1").transform.position,Quaternion.identity);
    //プレイヤー１操作
    GameObject.Find("player1").GetComponent<chara>().input_player = true;
  }

  // Update is called once per frame
  void Update () {
    //フェード中は操作しない
    if(fade_control.fade_doing){
      return;
    }
    
    //どちらかのHPがなくなったら終了判定
    if(!flag_win && GameObject.FindGameObjectsWithTag("mob").Length == 0){
      //BGM止める
      fade_control.StopBGM();
      //魔法全部消す
      DestroySkillAll();
      //クリア評価ウィンドウを出す（パーセントに直す）
      score = 100;
      damage_count = (max_hp_total - hp_total);
      // The HP penalty is 50 minus the remaining-HP share of 50, truncated. For example, 60 of 100
      // HP gives 50 - 30 = 20 off, leaving 80.
      score -= 50 - (int)(((float)hp_total / max_hp_total) * 50f);	//体力比率×50
      // Each lost ball costs 5, capped at 50. With 3 lost balls, the example drops from 80 to 65.
      score -= Mathf.Min(50,(ball_lost_count*5));	//ボール落下回数×5
      Instantiate(Resources.Load("text_win"), new Vector3(0f,1f,0f), Quaternion.identity);
      //勝利音出す
      AudioSource.PlayClipAtPoint(me_win,Vector3.zero,fade_control.GetVolumeSE(0.7f));
      //再チャレンジボタンを出す
      Instantiate(Resources.Load("button_retry"),new Vector3(-1.2f,2.9f,0f),Quaternion.identity);
      //リザルトを出す
      Instantiate(Resources.Load("window_result"),new Vector3(0f,-0.9f,0f),Quaternion.identity);
      //ハイスコア更新したら出す
      if(score > PlayerPrefs.GetInt(Application.loadedLevelName)){
        PlayerPrefs.SetInt(Application.loadedLevelName,score);
        Instantiate(Resources.Load("text_highscore"), new Vector3(0f,-1.7f,0f), Quaternion.identity);
      }
      game_stop = true;
      flag_win = true;
    }
    //負けた時
    else if(!flag_win && !flag_lose && GameObject.FindGameObjectsWithTag("player").Length == 0){
      //BGM止める
      fade_control.StopBGM();
      //魔法全部消す
      DestroySkillAll();
      //LOSEと表示
      Instantiate(Resources.Load("text_lose"), new Vector3(0f,1f,0f), Quaternion.identity);
      //敗北音出す
      AudioSource.PlayClipAtPoint(me_lose,Vector3.zero,fade_control.GetVolumeSE(0.7f));
      //再チャレンジボタンを出す
      Instantiate(Resources.Load("button_retry"),new Vector3(-1.2f,2.9f,0f),Quaternion.identity);
      //試合を止める
      game_stop = true;
      flag_lose = true;
    }
    
    //---クリック判定---
    if(Input.GetMouseButtonDown(0)){
      //クリックチェック
      Vector2 click_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
      // Colliders under the pointer are checked in order. The first button found is handled, and
      // the break ends the loop; character hits let the loop continue.
      Collider2D[] hit_colliders_all = Physics2D.OverlapPointAll(click_pos);
      if(hit_colliders_all.Length > 0){
        foreach(Collider2D hit_collider in hit_colliders_all){
          if(hit_collider.gameObject.tag == "button"){
            //タイトルに戻るボタンを押したらフェードしてタイトルシーンを呼ぶ
            hit_collider.gameObject.GetComponent<button>().Click();			//ボタンアニメーション
            string button_text = hit_collider.gameObject.GetComponent<button>().text;
            //戦闘開始ボタンを押した
            if(button_text == "戦闘開始"){
              AudioSource.PlayClipAtPoint(se_ok,Vector3.zero,fade_control.GetVolumeSE(0.5f));
              //操作カーソル消す
              Destroy(inputCursor);
              //試合開始
              game_stop = false;
              // flag_start is never cleared, so character selection stays locked for the rest of
              // this stage.
              flag_start = true;
              //ボタン消す
              Destroy(hit_collider.gameObject);
            }
            //タイトルに戻る
            else if(button_text == "ステージ選択"){
              AudioSource.PlayClipAtPoint(se_ok,Vector3.zero,fade_control.GetVolumeSE(0.5f));
              game_stop = true;
              fade_control.LoadScene("title","bgm_title",0.6f);
            }
            //リトライボタンを押した
            else if(button_text == "リトライ"){
              AudioSource.PlayClipAtPoint(se_ok,Vector3.zero,fade_control.GetVolumeSE(0.5f));
              game_stop = true;
              fade_control.ReStartScene();
            }
            break;
          }
          else if(hit_collider.gameObject.tag == "player"){
            //試合中は指定できないように
            if(!flag_start){
              // Only the clicked character keeps input_player, which later limits dragging to that
              // character.
              GameObject.Find("player1").GetComponent<chara>().input_player = false;
              GameObject.Find("player2").GetComponent<chara>().input_player = false;
              hit_collider.gameObject.GetComponent<chara>().input_player = true;
              inputCursor.transform.position = hit_collider.transform.position;
              AudioSource.PlayClipAtPoint(se_cursor,Vector3.zero,fade_control.GetVolumeSE(1f));
            }
            //試合中だけ移動せんたくする
            else if(!game_stop && !move_select && hit_collider.gameObject.GetComponent<chara>().damage_wait <= 0 && hit_collider.gameObject.GetComponent<chara>().input_player){
              moveObject = hit_collider.gameObject;
              move_select = true;
              moveObject.GetComponent<chara>().move_select = true;
            }
          }
        }
      }
    }
    //キャラを動かしていなければボタン開放はしない
    else if(Input.GetMouseButtonUp(0)){
      if(move_select){
        move_select = false;
        moveObject.GetComponent<chara>().move_select = false;
        // Release ends the drag and sets the character's move_auto_stop_wait to 3.
        moveObject.GetComponent<chara>().move_auto_stop_wait = 3f;
      }
    }
    //クリックドラッグだった場合
    else if(move_select){
      //クリック位置にあわせて移動
      Vector2 objPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
      // This branch runs only on frames with no press or release, so the character starts
      // following the pointer on the frame after the press. The position is clamped to x in
      // -1.5..1.5 and y in -1.4..-0.9; for example, (2.0, 0.0) becomes (1.5, -0.9).
      if(objPos.x < -1.5f){
        objPos.x = -1.5f;
      }
      if(objPos.x > 1.5f){
        objPos.x = 1.5f;
      }
      if(objPos.y > -0.9f){
        objPos.y = -0.9f;
      }
      if(objPos.y < -1.4f){
        objPos.y = -1.4f;
      }
      moveObject.transform.position = objPos;
    }
  }

  //魔法全部消す
  void DestroySkillAll(){
    // Destroys every object tagged fire or ice. The length checks only skip empty loops.
    GameObject[] effects_fire = GameObject.FindGameObjectsWithTag("fire");
    if(effects_fire.Length >= 1){
      foreach(GameObject effect_fire in effects_fire){
        Destroy(effect_fire);
      }
    }
    GameObject[] effects_ice = GameObject.FindGameObjectsWithTag("ice");
    if(effects_ice.Length >= 1){
      foreach(GameObject effect_ice in effects_ice){
        Destroy(effect_ice);
      }
    }
  }
}
