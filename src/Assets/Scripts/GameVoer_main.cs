using UnityEngine;

public class GameVoer_main : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OK()
	{
		Application.LoadLevel("GUI_1");
	}
}
