using UnityEngine;

public class ObjectMove : AnimationControl {
	
	public bool AutoDestroy;
	
	// AnimationControl moves it; once it has arrived, it may go
	void LateUpdate () {
		if (AutoDestroy && Target.Count < 1)
			Destroy(gameObject);
	}
}
