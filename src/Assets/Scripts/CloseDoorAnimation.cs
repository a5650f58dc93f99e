/*
 * Plays the frames once: Start shows the first frame, then about every 0.2 seconds Update shows
 * the frames in order from index 0 and stops after the last, which stays on screen;
 * framesPerSecond is not read.
 */
using UnityEngine;

public class CloseDoorAnimation : MonoBehaviour { 
    
	public float DelteTime;
	private int index = 0;
	
	public Texture[] frames;
    public int framesPerSecond = 10;
	
    void Start(){
		GetComponentInChildren<Renderer>().renderer.material.mainTexture = frames[0];
    }
	
    void Update()
    {
		DelteTime += Time.deltaTime;
		
		if(DelteTime > 0.2 && index < frames.Length)
		  {
			DelteTime = 0;
			GetComponentInChildren<Renderer>().renderer.material.mainTexture = frames[index%frames.Length];
			index++;
		}
    }

}
