using UnityEngine;

public class Battery : MonoBehaviour {
	public Texture[] Image;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetPercent(float Percent)
	{
		// 0.5 and above shows Image[0]. 0.25 up to 0.5 shows Image[1]. Below 0.25, negatives
		// included, shows Image[2].
		if (Percent>=0.5)
		{
			renderer.material.SetTexture("_MainTex",Image[0]);
			return;
		}
		
		if (Percent<=0.5 && Percent>=0.25)
		{
			renderer.material.SetTexture("_MainTex",Image[1]);
			return;
		}
		
		if(Percent<=0.25)
		{
			renderer.material.SetTexture("_MainTex",Image[2]);
			return;
		}
	}
}
