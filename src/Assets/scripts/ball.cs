/*
 * Drives a physics ball: once stage_control.game_stop is clear it gets its start push, FixedUpdate
 * raises its velocity by 5% every 100 steps up to speedup_num times, and touching water hides it,
 * counts a lost ball and respawns it at the start after 3.5 seconds. While game_stop is set the
 * ball is held still.
 */
using UnityEngine;

public class ball : MonoBehaviour {
	
	public float start_dx;
	public float start_dy;
	public int speedup_num = 0;
	
	public AudioClip se_water;
	
	private int speedup_wait = 0;
	private int speedup_count = 0;
	
	/// <summary>
	/// Seconds since the ball fell in water; -1 means it is in play.
	/// </summary>
	float repop_wait = -1;
	
	bool before_start = true;
	
	Vector2 start_pos;
	
	// Use this for initialization
	void Start () {
		start_pos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (stage_control.game_stop) {
			rigidbody2D.velocity = Vector2.zero;
			return;
		}
			
		if (before_start) {
			before_start = false;
			rigidbody2D.AddForce(new Vector2(start_dx, start_dy));
		}
		
		if (repop_wait >= 0) {
			repop_wait += 1*Time.deltaTime;
			if (repop_wait >= 3.5f) {
				transform.position = start_pos;
				renderer.enabled = true;
				repop_wait = -1;
				rigidbody2D.AddForce(new Vector2(start_dx, start_dy));
			}
		}
	}
	
	void FixedUpdate() {
		if (stage_control.game_stop)
			return;
		
		if (repop_wait >= 0)
			return;
		
		if (speedup_count < speedup_num) {
			speedup_wait = speedup_wait + 1;
			if (speedup_wait == 100) {
				speedup_wait = 0;
				speedup_count = speedup_count + 1;
				Vector2 vec = rigidbody2D.velocity;
				vec.x *= 1.05f;
				vec.y *= 1.05f;
				rigidbody2D.velocity = vec;
			}
		}
	}
	
	// プレイヤーやブロックにぶつかったとき
	void OnCollisionEnter2D(Collision2D collision) {
		Vector2 vec = rigidbody2D.velocity;
		// Slow axes are doubled, and near-zero ones are forced to 1.5, so an x of 0.02 becomes
		// 0.04, is still under 0.05, and ends as 1.5.
		if (Mathf.Abs(vec.x) < 1f)
			vec.x *= 2f;
		if (Mathf.Abs(vec.y) < 1f)
			vec.y *= 2f;
		if (Mathf.Abs(vec.x) < 0.05f)
			vec.x = 1.5f;
		if (Mathf.Abs(vec.y) < 0.05f)
			vec.y = 1.5f;
		rigidbody2D.velocity = vec;
	}
	
	// ぶつかり判定
	void OnTriggerEnter2D(Collider2D collider) {
		// 画面下端の何もない場所にあたったとき
		if (collider.gameObject.tag == "water") {
			AudioSource.PlayClipAtPoint(se_water, transform.position);
			renderer.enabled = false;
			repop_wait = 0;
			rigidbody2D.velocity = Vector2.zero;
				
			// 画面外に出たことにして、再開まで少し待つ
			Vector2 vec = transform.position;
			vec.x = start_pos.x;
			vec.y = 5f;
			transform.position = vec;
			stage_control.ball_lost_count += 1;
		}
		
	}
}
