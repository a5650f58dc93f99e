using UnityEngine;

public class TargetDone : MonoBehaviour {

    public GameObject Myobject;
    public float Timeout = 2;
	// Use this for initialization
	void Start () {
	    if(PlayerPrefs.GetInt("chip") == 8)
        {
            Destroy(this.gameObject);
            Instantiate(Myobject);
        }
	}
	
	// Update is called once per frame
	void Update () {
        Timeout -= Time.deltaTime;
        if (Timeout <= 0)
        {
            Destroy(this.gameObject);
            Instantiate(Myobject);
        }
	}
}
