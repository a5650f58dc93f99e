/*
 * Shows the current level and chip as two digit textures, read every frame from the preference
 * keys named by Level and Chip. In challenge mode it spawns Score under its parent and removes
 * itself instead.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour {
	public Texture[] Level_Image;
	public string Level;
	public string Chip;
	public GameObject Score;
	private int m_Level;
	
	// Use this for initialization
	void Start () {
	
		if(PlayerPrefs.GetInt("ChallengeMode")==1)
		{
			GameObject t_score = ((GameObject)Instantiate(Score));
			t_score.transform.parent = transform.parent;
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// Level and chip are packed as level * 10 + chip, so level 2 chip 5 gives 25. Missing keys
		// read as 1.
		SetLevel(PlayerPrefs.GetInt(Level,1) * 10 + PlayerPrefs.GetInt(Chip,1));
	}
	
	public void SetLevel(int mLevel)
	{
		if(m_Level == mLevel)
			return;
		// With 25, 25 / 10 % 10 = 2 picks the Level texture and 25 % 10 = 5 picks the Chip
		// texture.
		transform.FindChild("Level").renderer.material.SetTexture("_MainTex",Level_Image[mLevel / 10 % 10]);
		transform.FindChild("Chip").renderer.material.SetTexture("_MainTex",Level_Image[mLevel % 10]);
	}
}
