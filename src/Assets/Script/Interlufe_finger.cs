using UnityEngine;

public class Interlufe_finger : MonoBehaviour {

    float i;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.down * Mathf.Sin(i+=0.1f) * 0.02f);
	}
}
