/*
 * Loops the frames endlessly and picks each frame from elapsed game time: at 10 fps and 1.25 s,
 * index is 12 modulo frames.Length.
 */
using UnityEngine;

public class Loading_Mian : MonoBehaviour {
   
	public Texture[] frames;
    public int framesPerSecond = 10;
	
    void Start()
    {
    }
	
    void Update()
    {
        int index = (int)(Time.time * framesPerSecond) % frames.Length;
		GetComponentInChildren<Renderer>().renderer.material.mainTexture = frames[index];
    }
	

}
