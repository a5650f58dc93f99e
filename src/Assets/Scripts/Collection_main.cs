/*
 * Two button handlers leave this screen by spawning the loading prefab for the saved language and
 * giving it the scene name to open.
 */
using UnityEngine;

public class Collection_main : MonoBehaviour {
	public GameObject[] Loading;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Back()
	{
		// The Language preference indexes Loading directly, and reads 0 when unset.
		GameObject temp = ((GameObject)Instantiate(this.Loading[PlayerPrefs.GetInt("Language")]));
		temp.GetComponentInChildren<Ganeral_Event>().SceneName = "GUI_1";
	}
	
	public void OnReward()
	{
		GameObject temp = ((GameObject)Instantiate(this.Loading[PlayerPrefs.GetInt("Language")]));
		temp.GetComponentInChildren<Ganeral_Event>().SceneName = "Reward";
	}
}
