using UnityEngine;

public class anime : MonoBehaviour {

	// アニメーション開始時の効果音
	public AudioClip se_start;
	public float volume;
	public bool mute = false;

	// Use this for initialization
	void Start () {
		if (!mute)
			AudioSource.PlayClipAtPoint(se_start, transform.position, fade_control.GetVolumeSE(volume));
	}
	
	// Update is called once per frame
	void Update () {

	}

	// スプライトアニメが末尾まで再生された時に呼び出されるイベント関数
	void OnAnimationFinish() {
		Destroy(this.gameObject);
	}

}
