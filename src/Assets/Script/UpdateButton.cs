using UnityEngine;
public class UpdateButton : MonoBehaviour {

    public string key;
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // This runs every frame, and a missing key reads as 0, so the button and its "Btn_bg"
        // sibling stay hidden and inactive until the key reaches 1. Nothing here turns them back
        // on.
        if(PlayerPrefs.GetInt(this.key)<1)
        {
            transform.parent.FindChild("Btn_bg").renderer.enabled = false;
            renderer.enabled = false;
            renderer.GetComponent<UIButton>().controlIsEnabled = false;
        }
    }
}
