/*
 * Runs the first help page. A click on a "button"-tagged collider plays se_ok and, through
 * fade_control, loads the title scene or help_2. Two separate loops animate demo objects that are
 * looked up by name every frame. Both input and animation stop while fade_control.fade_doing is
 * set.
 */
using UnityEngine;

public class help_1 : MonoBehaviour {
	
	public AudioClip se_ok;
	
	/// <summary>
	/// count_a and step_a drive the cursor toggle; step_b selects the current phase of the ball and
	/// player3 demo.
	/// </summary>
	float count_a = 0;
	float count_b = 0;
	int step_a = 0;
	int step_b = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// タイトルに戻る
		if (fade_control.fade_doing)
			return;
		
		if (Input.GetMouseButtonDown(0)) {
			Vector2 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D c = Physics2D.OverlapPoint(p);
			// OverlapPoint returns one collider at the clicked world point, and its name decides
			// the destination scene.
			if (c && c.gameObject.tag == "button") {
				AudioSource.PlayClipAtPoint(se_ok, Vector3.zero, fade_control.GetVolumeSE(0.5f));

				if (c.name == "button_title") {
					fade_control.LoadScene("title", "bgm_title", 0.6f);
				}
				else if (c.name == "button_page") {
					fade_control.LoadScene("help_2", "bgm_title", 0.6f);
				}
				
			}
		}
		
		// ボタン操作再現
		count_a += 1*Time.deltaTime;
		// Every 1.25 s, the cursor alternates between player2 and player1.
		if (count_a >= 1.25f) {
			if (step_a == 0) {
				GameObject.Find("input_cursor").transform.position =
					GameObject.Find("player2").transform.position;
				step_a = 1;
			}
			else if (step_a == 1) {
				GameObject.Find("input_cursor").transform.position =
					GameObject.Find("player1").transform.position;
				step_a = 0;
			}
			count_a = 0;
		}
		
		// ボール動かす
		count_b += 1*Time.deltaTime;
		// Phases 0 and 3 drop the ball to y -0.5, 1 and 4 raise it to 0.5 and hide it, 2 moves
		// player3 right to x 2, and 5 moves it back to 1.6, all at 1 unit/s.
		if (step_b == 0 || step_b == 3) {
			// 下に降りる
			Vector2 vec = GameObject.Find("ball").transform.position;
			vec.y -= 1*Time.deltaTime;
			GameObject.Find("ball").transform.position = vec;
			if (vec.y <= -0.5f) {
				step_b = step_b + 1;
			}
		}
		else if (step_b == 1 || step_b == 4) {
			// 上に戻る
			Vector2 vec = GameObject.Find("ball").transform.position;
			vec.y += 1*Time.deltaTime;
			GameObject.Find("ball").transform.position = vec;
			if (vec.y >= 0.5f) {
				step_b = step_b + 1;
				GameObject.Find("ball").renderer.enabled = false;
			}
		}
		else if (step_b == 2) {
			// スキルシーン
			Vector2 vec = GameObject.Find("player3").transform.position;
			vec.x += 1*Time.deltaTime;
			GameObject.Find("player3").transform.position = vec;
			if (vec.x >= 2) {
				step_b = 3;
				vec = GameObject.Find("ball").transform.position;
				vec.x = GameObject.Find("player3").transform.position.x;
				GameObject.Find("ball").transform.position = vec;
				GameObject.Find("ball").renderer.enabled = true;
			}
		}
		else if (step_b == 5) {
			// スキル後の移動
			Vector2 vec = GameObject.Find("player3").transform.position;
			vec.x -= 1*Time.deltaTime;
			GameObject.Find("player3").transform.position = vec;
			if (vec.x <= 1.6f) {
				step_b = 0;
				vec = GameObject.Find("ball").transform.position;
				vec.x = GameObject.Find("player3").transform.position.x;
				GameObject.Find("ball").transform.position = vec;
				GameObject.Find("ball").renderer.enabled = true;
			}
		}
		
	}  // update
}
