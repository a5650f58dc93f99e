using UnityEngine;

public class Ganeral_Event : MonoBehaviour {
	public string SceneName;
	
	// the loading animation has ended: closed, it loads the scene; opened again, it goes away
	public void AnimationFinish(int Step)
	{
		if (Step > 0)
		{
			Application.LoadLevel(SceneName);
		}
		else
		{
			if (UIManager.instance)
				UIManager.instance.enabled = true;
			Destroy(gameObject);
		}
	}
}
