using UnityEngine;

public class relique : MonoBehaviour {
    public int Level;
	// Use this for initialization
	void Start () {
        GetComponent<UIRadioBtn>().controlIsEnabled = false;
        GetComponent<UIRadioBtn>().SetState(0);
        if (Level > PlayerPrefs.GetInt("MaxLevel",11) / 10)
        {
            GetComponent<UIRadioBtn>().SetState(1);
        }
            
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
