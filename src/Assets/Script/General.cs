using UnityEngine;

public class General : MonoBehaviour {
    public string key;
    public string perlude;
    public string Suffix;

	// Use this for initialization
	void Start () {
        GetComponent<TextMesh>().text = perlude + "" + PlayerPrefs.GetInt(key) + Suffix;

	}
	// Update is called once per frame
	void Update () {

	}

}
