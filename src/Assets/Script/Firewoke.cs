using UnityEngine;

public class Firewoke : MonoBehaviour {

	


	public Texture[] frames;

	public float fistTime = 0;  
	
	public int framesPerSecond = 10;  

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		fistTime += Time.deltaTime;
		int index = (int)(fistTime * framesPerSecond) % frames.Length;  
		renderer.material.mainTexture = frames[index];  
	}
}
