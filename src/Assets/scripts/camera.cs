using UnityEngine;

public class camera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Awake() {
		// 縦４：横３に固定の画面アスペクト比
		Camera c = gameObject.GetComponent<Camera>();
		float target_aspect = 4.0f / 3.0f;	// 目標とする縦横比
		// Ratio is height over width, like target_aspect; 768/1024 = 0.75 gives val 0.5625, a
		// centred column.
		float screen_aspect = (float)Screen.height / Screen.width;
		if (screen_aspect < target_aspect) {
			float val = (screen_aspect / target_aspect);
			c.rect = new Rect((1.0f - val) * 0.5f, 0, val, 1);
		}
		else {
			float val = (target_aspect / screen_aspect);
			c.rect = new Rect(0, (1.0f - val) * 0.5f, 1, val);
		}
		
		DestroyObject(this);
	}
}
