/*
 * Drives one on-screen character, either an enemy (tag "mob") or a player piece (tag "player").
 * Start records the home position, spawns a hidden damage effect and picks the frame count and
 * speed from kind. Update cycles sprite frames, runs a movement or skill loop for certain kinds,
 * and moves an idle player toward a falling ball. The collision and trigger handlers only add to
 * the pending damage and set damage_wait. Update counts damage_wait down per frame and, at zero,
 * subtracts the total from hp (and from stage_control.hp_total for players), destroying the object
 * at 0 hp or below.
 */
using UnityEngine;

public class chara : MonoBehaviour {

	// 画像ファイルを指定する文字列
	public string kind;
	// 体力
	public int hp;
	// アニメに切り替える画像
	public Sprite[] sprites;
	// 被ダメージ時の音
	public AudioClip se_hit;
	// スライドギミック作動時の音
	public AudioClip se_attack;
	
	// ドラッグで移動先を指定中かどうか
	public bool move_select = false;
	
	// 自動操作を止めておく残り時間
	public float move_auto_stop_wait = 0;
	
	// 被ダメ時の点滅効果用カウンタ
	public int damage_wait = 0;
	
	// プレイヤーが手動操作中かどうか
	public bool input_player = false;
	
	
	// アニメ用コマ数
	int anime_max;
	// アニメ用現在値
	int anime_pos;
	// アニメ用比較値
	float anime_wait;
	// アニメ速度
	int anime_speed;
	
	// 累計ダメージ量
	int damage = 0;
	
	// 攻撃用カウンタ・モード
	int move_mode = 0;
	/// <summary>
	/// move_mode, move_wait, move_dist, move_count and move_count_sub are shared by the eye, golem
	/// and time loops, so a mode number means something different for each kind.
	/// </summary>
	float move_wait = 0;
	float move_dist = 0;
	/// <summary>
	/// move_count counts golem frames spent sinking and move_count_sub counts frames spent rising;
	/// the rise ends when the two counts match, not at a fixed height.
	/// </summary>
	int move_count = 0;
	int move_count_sub = 0;
	/// <summary>
	/// Seconds timer for the slime_b and slime_c projectile interval and for the golem's idle wait.
	/// </summary>
	public float skill_wait;
	
	// 初期座標
	Vector2 start_pos;
	
	// 画像差し替え用
	SpriteRenderer MainSpriteRenderer;
	
	// ダメージ表示エフェクト
	GameObject damageEffect;
	
	
	// Use this for initialization
	void Start () {
		// Recorded once here; the time kinds snap back to this point at the end of each cycle.
		start_pos = transform.position;
		
		// 画像を差し替えるのに必要
		MainSpriteRenderer = gameObject.GetComponent <SpriteRenderer>();
		
		// ダメージ表示エフェクト生成
		damageEffect = (GameObject) Instantiate(Resources.Load("damage_effect"), transform.position, Quaternion.identity);
		// The effect stays alive for the character's whole life: hits show it and move it onto the
		// character, and Update hides it again when damage_wait reaches zero.
		damageEffect.renderer.enabled = false;
		
		// 画像ファイルのコマ数に合わせて設定するだけ
		// ファイルを変更したら変えること
		if (kind == "slime_a" || kind == "slime_b" || kind == "slime_c") {
			// anime_pos indexes sprites, so anime_max must not exceed the number of sprites
			// assigned to this kind.
			anime_max = 4;
			anime_speed = 7;
		}
		else if (kind == "slime_e") {
			anime_max = 2;
			anime_speed = 6;
		}
		else if (kind == "eye_a") {
			anime_max = 8;
			anime_speed = 5;
		}
		else if (kind == "eye_b") {
			anime_max = 6;
			anime_speed = 5;
		}
		else if (kind == "golem_a" || kind == "golem_b") {
			anime_max = 5;
			anime_speed = 5;
		}
		else if (kind == "time_a" || kind == "time_b") {
			anime_max = 4;
			anime_speed = 7;
		}
		else if (kind == "wise_a") {
			anime_max = 6;
			anime_speed = 5;
		}

	}
	
	// Update is called once per frame
	void Update () {
		// フリーズ中は動かない
		if (stage_control.game_stop)
			return;
		
		// 被ダメ時の表示効果
		if (damage_wait >= 1) {
			// damage_wait counts frames, not seconds: a hit sets it to 5, so damage is applied on
			// the fifth unpaused frame after the hit.
			damage_wait = damage_wait - 1;
			
			if (damage_wait == 0) {
				damageEffect.renderer.enabled = false;
				
				renderer.material.color = new Color(1, 1, 1, 1);
				
				// オーバーキル補正
				if (damage > hp) {
					// Caps the damage at the remaining hp, e.g. hp 2 with 4 pending from ice on
					// slime_b subtracts only 2, also from the player's shared hp_total.
					damage = hp;
				}
				// ダメージ適用
				hp -= damage;
				// プレイヤーは共通体力を減らす
				if (gameObject.tag == "player") {
					stage_control.hp_total -= damage;
				}
				damage = 0;
				
				// 体力死亡
				if (hp <= 0) {
					if (move_select) {
						// Clears the global drag flag, so a character that dies while selected
						// does not leave stage_control in select mode.
						stage_control.move_select = false;
					}
					Destroy(gameObject);
					return;
				}
			}
		}
		// 移動操作中は待機する
		if (move_select) {
			// Damage is still resolved above this point, but animation and all movement wait while
			// this character is being dragged.
			return;
		}
		
		
		// アニメスプライト切り替え
		anime_wait += anime_speed * Time.deltaTime;
		// anime_wait grows by anime_speed per second, so speed 7 shows a new frame about every 1/7
		// s; resetting to 0 drops the overshoot.
		if (anime_wait >= 1) {
			anime_pos = (anime_pos + 1) % anime_max;
			anime_wait = 0;
			
			// 画像を切り替えたい
			MainSpriteRenderer.sprite = sprites[anime_pos];
		}
		
		
		// 目玉個別処理
		if (kind == "eye_a" || kind == "eye_b") {
			// Eyes move 0.3 units/s left for 1 s, then right for 1 s, toggling move_mode between 0
			// and 1; they freeze while damage_wait is running.
			if (damage_wait == 0) {
				Vector2 vec = transform.position;
				if (move_mode == 0) {
					vec.x -= 0.3f * Time.deltaTime;
				}
				else if (move_mode == 1) {
					vec.x += 0.3f * Time.deltaTime;
				}
				move_wait += 1*Time.deltaTime;
				if (move_wait >= 1) {
					move_wait = 0;
					move_mode = 1 - move_mode;
				}
				transform.position = vec;
			}	
		}
		
		// スライム個別処理
		if (gameObject.tag == "mob" && kind == "slime_b") {
			// 火の玉スキル
			skill_wait += 1*Time.deltaTime;
			// Every 5 s, drops a fire projectile at 1.5 units/s with a random sideways drift of up
			// to 0.4 units/s.
			if (skill_wait >= 5) {
				skill_wait = 0;
				GameObject obj = (GameObject) Instantiate(Resources.Load("fire"), transform.position, Quaternion.identity);
				obj.GetComponent<fire>().dx = Random.Range(-0.4f, 0.4f);
				obj.GetComponent<fire>().dy = -1.5f;
			}
		}
		
		// スライムC個別処理
		if (gameObject.tag == "mob" && kind == "slime_c") {
			// 氷の塊スキル
			skill_wait += 1*Time.deltaTime;
			if (skill_wait >= 5) {
				skill_wait = 0;
				GameObject obj = (GameObject) Instantiate(Resources.Load("ice"), transform.position, Quaternion.identity);
				// The ice prefab also moves through the fire component, so it gets dx and dy the
				// same way.
				obj.GetComponent<fire>().dx = Random.Range(-0.4f, 0.4f);
				obj.GetComponent<fire>().dy = -1.5f;
			}
		}
		
		// 石像用処理
		if (kind == "golem_a" || kind == "golem_b") {
			// Golem cycle: mode 0 waits 3.5 s (golem_a) or 2.5 s (golem_b), mode 1 sinks 1 unit/s
			// until y is below -1.3, and mode 2 rises at the same speed.
			if (move_mode == 0) {
				// しばらく待機
				skill_wait += 1*Time.deltaTime;
				if ((kind == "golem_a" && skill_wait >= 3.5f)
					|| (kind == "golem_b" && skill_wait >= 2.5f)) {
					move_mode = 1;
					move_count = 0;
				}
			}
			else if (move_mode == 1) {
				// 下に下がる
				Vector2 vec = transform.position;
				vec.y -= 1*Time.deltaTime;
				transform.position = vec;
				
				move_count = move_count + 1;
				
				if (vec.y < -1.3f) {
					move_mode = 2;
					move_count_sub = 0;
				}
			}
			else if (move_mode == 2) {
				// 上に戻る
				Vector2 vec = transform.position;
				vec.y += 1*Time.deltaTime;
				transform.position = vec;
				
				move_count_sub = move_count_sub + 1;
				
				// Ends on an equal frame count, so the return height depends on the frame times
				// matching the descent.
				if (move_count == move_count_sub) {
					move_mode = 0;
					skill_wait = 0;
				}
			}
		}  // 石像処理
		
		// 悪魔の子処理
		if (kind == "time_a" || kind == "time_b") {
			// Time cycle: mode 0 waits 7.5 s, plays se_attack and jumps to y -1.3 and 0.3 to the
			// right; mode 1 holds 1.5 s; mode 2 moves left until 0.6 is covered; mode 3 holds 1 s.
			if (move_mode == 0) {
				// しばらく待機
				move_wait += 1*Time.deltaTime;
				if (move_wait >= 7.5f) {
					AudioSource.PlayClipAtPoint(se_attack, transform.position, fade_control.GetVolumeSE(0.4f));
					move_mode = 1;
					move_dist = 0;
					move_wait = 0;
					
					// スタート地点の変更
					Vector2 vec = transform.position;
					vec.y = -1.3f;
					vec.x += 0.3f;
					transform.position = vec;
				}
			}
			else if (move_mode == 1) {
				// 瞬間移動モーション
				move_wait += 1*Time.deltaTime;
				if (move_wait >= 1.5f) {
					move_mode = 2;
					move_wait = 0;
				}
			}
			else if (move_mode == 2) {
				// 移動
				Vector2 vec = transform.position;
				vec.x -= 1*Time.deltaTime;
				transform.position = vec;
				
				move_dist += 1*Time.deltaTime;
				if (move_dist >= 0.6f) {
					move_mode = 3;
					move_wait = 0;
				}
			}
			else if (move_mode == 3) {
				// 待機
				move_wait += 1*Time.deltaTime;
				if (move_wait >= 1f) {
					move_mode = 0;
					move_wait = 0;
					
					// A teleport back to the Start position, not a walk.
					transform.position = start_pos;
				}
			}
		}  // 悪魔の子処理
		
		
		
		// プレイヤー自動操作
		if (gameObject.tag == "player" && input_player == false && damage_wait <= 0) {
			// 待ち時間あり
			if (move_auto_stop_wait > 0) {
				// A public pause in seconds; while it is above zero, the automatic ball chase is
				// skipped.
				move_auto_stop_wait -= 1*Time.deltaTime;
			}
			else {
				// ボールの一番近くに移動
				
				// 検索
				float target_x = 0;
				// 100 acts as an initial maximum distance, so the first ball that passes every
				// filter is always taken.
				float target_dist = 100;
				bool target_find = false;
				GameObject[] balls = GameObject.FindGameObjectsWithTag("ball");
				foreach (GameObject obj in balls) {
					// A ball qualifies only if it is at or below y 0.5, above this character,
					// moving downward and within 1 unit horizontally; among those, the nearest by
					// straight-line distance wins.
					if (obj.transform.position.y <= 0.5f) {
						if (obj.transform.position.y > transform.position.y) {
							if (obj.rigidbody2D.velocity.y < 0) {
								if (Mathf.Abs(obj.transform.position.x - transform.position.x) <= 1f) {
									float dist = Vector2.Distance(obj.transform.position, transform.position);
									if (dist < target_dist) {
										target_x = obj.transform.position.x;
										target_dist = dist;
										target_find = true;
									}
								}
							}
						}
					}
				}
				
				// 移動
				if (target_find)
				{
					Vector2 vec = transform.position;
					// The ±0.2 dead zone stops jitter once the character is under the ball;
					// otherwise it moves at 3 units/s.
					if (target_x < transform.position.x - 0.2f) {
						vec.x -= 3*Time.deltaTime;
					}
					else if (target_x > transform.position.x + 0.2f) {
						vec.x += 3*Time.deltaTime;
					}
					transform.position = vec;
				}
			}
		}  // プレイヤー自動操作
		
	}  // アップデート
	
	// プレイヤーとブロック用
	void OnCollisionEnter2D(Collision2D collision) {
		// 当たったものがボール
		if (collision.gameObject.tag == "ball") {
			
			// ボールに衝突判定
			rigidbody2D.velocity = Vector2.zero;	// 速度をゼロにする
			
			// 敵なら被ダメージ
			if (gameObject.tag == "mob") {
				// A mob hit by a ball shows the effect and takes a grey, half-transparent tint for
				// the 5-frame wait, and gains 1 pending damage.
				damageEffect.renderer.enabled = true;
				damageEffect.transform.position = transform.position;
				
				// 被ダメージ時の点滅効果（点滅間隔周期必須）
				renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				// 点滅周期
				damage_wait = 5;
				
				AudioSource.PlayClipAtPoint(se_hit, transform.position, fade_control.GetVolumeSE(0.5f));
				
				// ダメージを受けた
				damage++;
				
				// 怨念ダメージ
				if (kind == "slime_e") {
					// Every ball hit on slime_e also releases fire drifting left and ice drifting
					// right, both falling at 1.5 units/s.
					GameObject obj = (GameObject) Instantiate(Resources.Load("fire"), transform.position, Quaternion.identity);
					obj.GetComponent<fire>().dx = Random.Range(-0.38f, -0.25f);
					obj.GetComponent<fire>().dy = -1.5f;
					GameObject obj2 = (GameObject) Instantiate(Resources.Load("ice"), transform.position, Quaternion.identity);
					obj2.GetComponent<fire>().dx = Random.Range(0.25f, 0.38f);
					obj2.GetComponent<fire>().dy = -1.5f;
				}
			}
			else if (gameObject.tag == "player") {
				// その場合は攻撃SE
				AudioSource.PlayClipAtPoint(se_attack, transform.position, fade_control.GetVolumeSE(1f));
			}
		}
		
		// あまり出番がないが、移動ブロックを直接殴り返したとき
		if (collision.gameObject.tag == "mob") {
			// This applies to any character touched by a "mob" object, whatever its own tag, and
			// adds 1 pending damage.
			damageEffect.renderer.enabled = true;
			damageEffect.transform.position = transform.position;
			
			renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			damage_wait = 5;
			
			AudioSource.PlayClipAtPoint(se_hit, transform.position, fade_control.GetVolumeSE(0.7f));
			damage++;
		}
		
		
	}
	
	// 範囲内にあるときの判定
	void OnTriggerEnter2D(Collider2D collider) {
		// 火の玉に当たると、エフェクトを一つ生成してダメージ喰らい、火の玉は消滅
		if (collider.gameObject.tag == "fire") {
			// Fire and ice are consumed on contact with an effect; slime_b ignores fire damage but
			// takes 4 from ice, while other kinds take 1 from either. These hits start damage_wait
			// without tinting or showing damageEffect.
			GameObject effect = (GameObject) Instantiate(Resources.Load("anime_flame"), transform.position, Quaternion.identity);
			effect.transform.position = transform.position;
			Destroy(collider.gameObject);
			// スライムBでない
			if (kind != "slime_b") {
				damage++;
				damage_wait = 5;
			}
		}
		else if (collider.gameObject.tag == "ice") {
			GameObject effect = (GameObject) Instantiate(Resources.Load("anime_ice"), transform.position, Quaternion.identity);
			effect.transform.position = transform.position;
			Destroy(collider.gameObject);
			// スライムBなら大ダメージ
			if (kind == "slime_b") {
				damage += 4;
				damage_wait = 5;
			}
			else {
				damage++;
				damage_wait = 5;
			}
		}
	}
	
}
