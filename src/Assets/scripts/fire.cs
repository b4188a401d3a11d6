using UnityEngine;

public class fire : MonoBehaviour {
	
	// x, y移動方向
	public float dx;
	public float dy;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 vec = transform.position;
		vec.x += dx * Time.deltaTime;
		vec.y += dy * Time.deltaTime;
		transform.position = vec;
		
		// 画面外に出たら削除
		if (transform.position.x < -4
			|| transform.position.x > 4
			|| transform.position.y < -4
			|| transform.position.y > 4)
			Destroy(gameObject);
	}
}
