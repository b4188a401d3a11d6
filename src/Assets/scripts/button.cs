/*
 * Draws text over the object's screen position, sized to the screen height and fade_control's
 * rate, and hidden while a fade runs; Click greys the material and Update sets it back to white
 * after 0.1 seconds.
 */
using UnityEngine;

public class button : MonoBehaviour {

	public string text;
	
	GUIStyle style;
	
	public float action_wait = -1;

	// Use this for initialization
	void Start () {
		style = new GUIStyle();
		style.fontSize = (int)Camera.main.pixelHeight / 24;
		style.alignment = TextAnchor.MiddleCenter;
		style.normal.textColor = new Color(0.3f, 0.3f, 0.8f);
	}
	
	// Update is called once per frame
	void Update () {
		if (action_wait >= 0) {
			action_wait = action_wait + 1*Time.deltaTime;
			if (action_wait >= 0.1f) {
				action_wait = -1;
				transform.renderer.material.color = new Color(1f,1f,1f);
			}
		}
	}
	
	void OnGUI () {
		if (fade_control.fade_doing)
			return;
		
		// ワールド座標から画面ピクセル座標に変換
		Vector2 screen_pos = Camera.main.WorldToScreenPoint(transform.position);
		
		// The 88 by 32 label is centred on the point, and y is flipped because GUI coordinates
		// start at the top.
		float screen_rate = fade_control.GetScreenSizeRate();
		
		// 文字を描画
		GUI.Label(new Rect(screen_pos.x - 44 * screen_rate, Screen.height - screen_pos.y - 16 * screen_rate, 88 * screen_rate, 32 * screen_rate),
			text, style);
	}
	
	public void Click() {
		action_wait = 0;
		transform.renderer.material.color = new Color(0.5f,0.5f,0.5f);
	}
	
}
