using UnityEngine;

/// <summary>
/// For example, a 960-pixel-high screen gets orthographicSize 4.8.
/// </summary>
public class Adaptive : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		//引用的该UI背景大小为854*480,此两数相除获得放缩比例
		transform.localScale = new Vector3(Screen.width /854f,Screen.height /480f,1);
		//根据屏幕大小设置cmera大小
		Camera.mainCamera.orthographicSize = Screen.height/200.0f;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
