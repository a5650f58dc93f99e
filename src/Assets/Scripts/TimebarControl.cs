using UnityEngine;

public class TimebarControl : MonoBehaviour {
	public Texture[] Image;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetTimePercent(float Percent)
	{
		int t_index = (int)(Mathf.Min(Percent, 1) * (Image.Length - 1));
		renderer.material.SetTexture("_MainTex",Image[Mathf.Max(t_index, 0)]);
	}
}
