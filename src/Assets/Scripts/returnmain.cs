using UnityEngine;

public class returnmain : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ReturnMainMenu()
	{
		Application.LoadLevel(0);
	}
}
