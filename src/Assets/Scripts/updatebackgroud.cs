using UnityEngine;

public class updatebackgroud : MonoBehaviour {
	public Texture[] Image;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	  SetLevelBackgroud(PlayerPrefs.GetInt("MaxLevel")/10);
	}
	
	public void SetLevelBackgroud(int level)
	{
		this.GetComponent<Skybox>().material.SetTexture("_FrontTex",Image[level]);
	}
}
