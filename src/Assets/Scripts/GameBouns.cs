/*
 * Button handlers for the result screen reload the title or play scene, advance the saved stage,
 * or return to level select through a loading prefab. The ad banner is shown by OnDialog and
 * hidden when this object is destroyed.
 */
using UnityEngine;

public class GameBouns : MonoBehaviour {
	public GameObject[] Loading;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void BackTitle()
	{
		Application.LoadLevel("GUI_1");
	}
	
	public void Replay()
	{
		Application.LoadLevel("PlayScene");
	}
	
	public void NextStage()
	{
		
		int t_num = PlayerPrefs.GetInt("Level",1);
		int t_chip = PlayerPrefs.GetInt("chip",1);
		
		// Each Level has chips 1 to 8. Chip 8 rolls over to chip 1 of the next Level: Level 2 chip
		// 8 becomes Level 3 chip 1. Missing keys read as 1.
		if(t_chip+1 > 8)
		{
			PlayerPrefs.SetInt("Level",t_num+1);
			PlayerPrefs.SetInt("chip",1);
		}
		else
		{
			PlayerPrefs.SetInt("chip",t_chip+1);
			
		}
		
		Application.LoadLevel("PlayScene");
	}
	
	public void BackMenu()
	{
		GameObject t_loading = ((GameObject)Instantiate(this.Loading[PlayerPrefs.GetInt("Language")]));
		t_loading.GetComponentInChildren<AnimationEvent>().SceneName = "levelSelect";
		// Destroying this object also runs OnDestroy, which hides the banner.
		Destroy(gameObject);
	}
	
	 public void OnDialog()
	 {
		AndroidPlugin.ShowHideAdBanner(true);
	 }
	
	public void OnDestroy()
	{
		AndroidPlugin.ShowHideAdBanner(false);
	}
}
