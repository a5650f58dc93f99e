using UnityEngine;

public class GameOver : MonoBehaviour {
    public GameObject[] Stage;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void AnimationFinish()
    {
        Instantiate(Stage[PlayerPrefs.GetInt("Language")]);
        Destroy(this.gameObject);
    }
}
