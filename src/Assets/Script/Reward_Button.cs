/*
 * Opens a reward room when the left mouse button is pressed within 2 world units of this object.
 * It disables buttons under the nearest ancestor whose name contains "List".
 */
using UnityEngine;

public class Reward_Button : MonoBehaviour {
    public GameObject RewardRoom;
    bool StartState = false;
    Transform Parent;
	// Use this for initialization
	void Start () {
        // Walks up from this transform to the first ancestor, itself included, whose name contains
        // "List". Parent is null if there is none.
        Parent = transform;
        while(Parent != null)
        {
            if (Parent.name.Contains("List"))
            {
                break;
            }
            Parent = Parent.parent;
        }
	}

	// Update is called once per frame
	void Update () {
        Camera mainCamera = Camera.mainCamera;
        if (Input.GetMouseButtonDown(0))
		{	
			Vector3 MousePosition = Input.mousePosition;
			MousePosition = mainCamera.ScreenToWorldPoint(MousePosition);
			// Dropping depth makes the distance check work in the XY plane only.
			MousePosition.z = 0.0f;

            Vector3 newPosition = new Vector3(this.transform.position.x, this.transform.position.y,0.0f);
            // The name lookup stops a second room from opening while one exists.
            if (Vector3.Distance(newPosition, MousePosition) < 2 && GameObject.Find("Reward_Button_RewardRoom")==null)
            {
                GameObject g = (GameObject)Instantiate(RewardRoom);
                g.name = "Reward_Button_RewardRoom";
                // The room's ObjectMove is handed this ancestor and the method name EnableButton.
                g.GetComponent<ObjectMove>().ScriptWithMethodToInvoke = Parent.gameObject;
                g.GetComponent<ObjectMove>().methodInvoke = "EnableButton";
                Parent.gameObject.BroadcastMessage("DisableButton");
            }
        }
	}
}
