using UnityEngine;

public class Show : MonoBehaviour {
    public string key;
	// Use this for initialization
	void Start () {

        GetComponent<TextMesh>().text = PlayerPrefs.GetInt(key) + "X";
    
	}
    
	// Update is called once per frame
	void Update () {
	
	}
}
