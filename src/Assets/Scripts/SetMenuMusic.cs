using UnityEngine;

public class SetMenuMusic : MonoBehaviour {
	public static bool StateHaveChange = false;
	
	
	// Use this for initialization
	void Start () {
		SetMusic();
		StateHaveChange = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(StateHaveChange)
		{
			SetMusic ();
			StateHaveChange = false;
		}
	}
	void SetMusic()
	{
		if(PlayerPrefs.GetInt("GameMusic",0) == 0)
			GameObject.Find ("MenuMusic").GetComponent<AudioSource>().Play();
		else
			GameObject.Find ("MenuMusic").GetComponent<AudioSource>().Stop();
	}
}
