// Stand-in for the EZ GUI package (a paid editor package that no registry serves): UIManager,
// UIButton and UIRadioBtn. While the scene's UIManager is enabled, a pointer press and release over
// an enabled UIButton calls methodToInvoke on scriptWithMethodToInvoke; the look is a state number.
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public static UIManager instance;
	UIButton pressed;

	void Start ()
	{
		instance = this;
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			pressed = ButtonAt (Input.mousePosition);
		}
		if (Input.GetMouseButtonUp (0)) {
			UIButton released = ButtonAt (Input.mousePosition);
			if (released != null && released == pressed && released.controlIsEnabled && released.scriptWithMethodToInvoke) {
				Engine.Call (released.scriptWithMethodToInvoke, released.methodToInvoke, null);
			}
			pressed = null;
		}
	}

	// the front-most button (nearest the camera) whose rectangle holds the pointer
	static UIButton ButtonAt (Vector3 screenPoint)
	{
		Camera camera = Camera.mainCamera;
		if (!camera) {
			return null;
		}
		Vector3 p = camera.ScreenToWorldPoint (screenPoint);
		UIButton best = null;
		foreach (GameObject go in Engine.SceneObjects) {
			UIButton b = go.GetComponent<UIButton> ();
			Vector3 c = go.transform.position;
			if (b != null && Mathf.Abs (p.x - c.x) <= b.width / 2 && Mathf.Abs (p.y - c.y) <= b.height / 2
				&& (best == null || c.z < best.transform.position.z)) {
				best = b;
			}
		}
		return best;
	}
}

public class UIButton : MonoBehaviour
{
	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	public float width = 2f;
	public float height = 2f;
	public int state;

	public void SetState (int s)
	{
		state = s;
	}
}

public class UIRadioBtn : MonoBehaviour
{
	public bool controlIsEnabled = true;
	public int state;

	public void SetState (int s)
	{
		state = s;
	}
}
