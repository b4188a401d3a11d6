/*
 * Runs the second help page. Its buttons behave as on the first page, except that the page button
 * goes to help_1. Two separate loops replay skill demos: fire falls onto player1, and ice falls
 * onto player2, which is then pushed right and slides back. Each loop waits 2.5 s before
 * repeating.
 */
using UnityEngine;

public class help_2 : MonoBehaviour {
	
	public AudioClip se_ok;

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
			if (c && c.gameObject.tag == "button") {
				AudioSource.PlayClipAtPoint(se_ok, Vector3.zero, fade_control.GetVolumeSE(0.5f));

				if (c.name == "button_title") {
					fade_control.LoadScene("title", "bgm_title", 0.6f);
				}
				else if (c.name == "button_page") {
					fade_control.LoadScene("help_1", "bgm_title", 0.6f);
				}
				
			}
		}
		
		// スキル発動
		count_a += 1*Time.deltaTime;
		if (step_a == 0) {
			// Falls from y 3.5 at 1.5 units/s, so it reaches the 1.8 trigger after about 1.13 s.
			GameObject obj = (GameObject) Instantiate(Resources.Load("fire"), new Vector3(-1.9f, 3.5f, 0), Quaternion.identity);
			obj.GetComponent<fire>().dx = 0;
			obj.GetComponent<fire>().dy = -1.5f;
			step_a = 1;
			count_a = 0;
		}
		else if (step_a == 1) {
			// FindGameObjectWithTag returns a single object, so this step depends on this fire
			// being the only one tagged "fire" in the scene.
			if (GameObject.FindGameObjectWithTag("fire").transform.position.y <= 1.8f) {
				GameObject effect = (GameObject) Instantiate(Resources.Load("anime_flame"), GameObject.Find("player1").transform.position, Quaternion.identity);
				// Setting mute right after Instantiate works because Unity runs anime.Start later,
				// before that object's first Update.
				effect.GetComponent<anime>().mute = true;
				Destroy(GameObject.FindGameObjectWithTag("fire"));
				step_a = 2;
				count_a = 0;
			}
		}
		else if (step_a == 2) {
			if (count_a >= 2.5f) {
				step_a = 0;
			}
		}
		
		// スキル発動2回目
		count_b += 1*Time.deltaTime;
		if (step_b == 0) {
			// Starts 2 units above player2 and falls at 1.5 units/s until it reaches y -0.6.
			GameObject obj = (GameObject) Instantiate(Resources.Load("ice"), GameObject.Find("player2").transform.position + new Vector3(0, 2, 0), Quaternion.identity);
			obj.GetComponent<fire>().dx = 0;
			obj.GetComponent<fire>().dy = -1.5f;
			step_b = 1;
			count_b = 0;
		}
		else if (step_b == 1) {
			if (GameObject.FindGameObjectWithTag("ice").transform.position.y <= -0.6f) {
				GameObject effect = (GameObject) Instantiate(Resources.Load("anime_ice"), GameObject.Find("player2").transform.position, Quaternion.identity);
				effect.GetComponent<anime>().mute = true;
				Destroy(GameObject.FindGameObjectWithTag("ice"));
				
				Vector2 vec = GameObject.Find("player2").transform.position;
				// player2 is pushed to x 2.6, then in step 3 slides back left at 5 units/s to
				// 1.65, taking about 0.19 s.
				vec.x = 2.6f;
				GameObject.Find("player2").transform.position = vec;
				
				step_b = 2;
				count_b = 0;
			}
		}
		else if (step_b == 2) {
			if (count_b >= 2.5f) {
				step_b = 3;
			}
		}
		else if (step_b == 3) {
			Vector2 vec = GameObject.Find("player2").transform.position;
			vec.x -= 5*Time.deltaTime;
			GameObject.Find("player2").transform.position = vec;
			if (vec.x <= 1.65f) {
				step_b = 0;
			}
		}
	}  // update
	
}
