using UnityEngine;

public class GameBouns_BtnManag : MonoBehaviour {

    public int Mode;
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("ChallengeMode") != Mode)
        {
            Destroy(this.gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
