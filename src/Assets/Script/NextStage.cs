using UnityEngine;

public class NextStage : MonoBehaviour {


	// Use this for initialization
	void Start () {
        if ((PlayerPrefs.GetInt("Level") == 7 && PlayerPrefs.GetInt("chip") == 8) || PlayerPrefs.GetInt("StageBouns") == 0)
        {
            Destroy(this.gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
