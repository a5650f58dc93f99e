/*
 * Loops a frame animation on its child renderer. On Start it spawns nine SpiralSmogPrefab copies
 * at fixed world positions and parents them to itself, so destroying this object through KillMe
 * also removes all nine.
 */
using UnityEngine;

public class LittleTimeCtrl : MonoBehaviour
{
	public Texture[] frames;
	public GameObject SpiralSmogPrefab;
	public int framesPerSecond = 10;
	
	void  Start ()
	{
		gameObject.GetComponentInChildren<Renderer> ().material.mainTexture = frames [0];
		NewSpiralSmog ();
	}
	
	
	void  Update ()
	{
		// The index comes from Time.time rather than time since Start, so the first frame shown
		// depends on how long the game has run; at 10 fps with 4 frames, Time.time 1.25 gives 12 %
		// 4 = 0.
		int index = (int)(Time.time * framesPerSecond) % frames.Length;
		gameObject.GetComponentInChildren<Renderer> ().material.mainTexture = frames [index];
	}
	
	void  NewSpiralSmog ()
	{
		GameObject go1 = (GameObject)Instantiate (SpiralSmogPrefab, new Vector3 (-5, -12, 0), Quaternion.identity);
		GameObject go2 = (GameObject)Instantiate (SpiralSmogPrefab, new Vector3 (33, -12, 0), Quaternion.identity);
		GameObject go3 = (GameObject)Instantiate (SpiralSmogPrefab, new Vector3 (-10, 0, 0), Quaternion.identity);
		GameObject go4 = (GameObject)Instantiate (SpiralSmogPrefab, new Vector3 (-5, 0, 0), Quaternion.identity);
		GameObject go5 = (GameObject)Instantiate (SpiralSmogPrefab, new Vector3 (8, 0, 0), Quaternion.identity);
		GameObject go6 = (GameObject)Instantiate (SpiralSmogPrefab, new Vector3 (22, 0, 0), Quaternion.identity);
		GameObject go7 = (GameObject)Instantiate (SpiralSmogPrefab, new Vector3 (35, 0, 0), Quaternion.identity);
		GameObject go8 = (GameObject)Instantiate (SpiralSmogPrefab, new Vector3 (-5, -30, 0), Quaternion.identity);
		GameObject go9 = (GameObject)Instantiate (SpiralSmogPrefab, new Vector3 (33, -30, 0), Quaternion.identity);
		
		// Setting the parent keeps the world positions given to Instantiate while tying the smogs'
		// lifetime to this object.
		go1.transform.parent = transform;
		go2.transform.parent = transform;
		go3.transform.parent = transform;
		go4.transform.parent = transform;
		go5.transform.parent = transform;
		go6.transform.parent = transform;
		go7.transform.parent = transform;
		go8.transform.parent = transform;
		go9.transform.parent = transform;
	}
	
	public void  KillMe ()
	{
		Destroy (gameObject);
	}
}
