using UnityEngine;

public class Reward_room : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OK()
    {
        // The target is 43 units above the position at the moment of the call.
        Vector3 Target = transform.position + Vector3.up * 43;
        GetComponent<ObjectMove>().AddTarget(Target);
        GetComponent<ObjectMove>().AutoDestroy = true;
    }
}
