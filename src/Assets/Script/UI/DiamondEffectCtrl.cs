/*
 * On start, plays or stops the attached sound according to the global sound flag, then cycles the
 * child renderer's texture through the frames by elapsed time.
 */
using UnityEngine;

public class DiamondEffectCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if( ButtonCtrl.SoundState ){
			if( transform.GetComponent<AudioSource>()){
				if(stopPlaySoundOnce){
					stopPlaySoundOnce = false;
				}else
					transform.GetComponent<AudioSource>().Play();
			}
		}else{
			if( transform.GetComponent<AudioSource>()){
				transform.GetComponent<AudioSource>().Stop();
			}
		}

		GetComponentInChildren<Renderer>().renderer.material.mainTexture = frames[0];
	}
	public Texture[] frames;
	public int framesPerSecond = 10;
	public bool stopPlaySoundOnce;

	// Update is called once per frame
	void Update () {
		// At 10 fps, time 2.35 s and 4 frames, the index is 23 % 4 = 3.
		var index = (int)(Time.time * framesPerSecond) % frames.Length;
		GetComponentInChildren<Renderer>().renderer.material.mainTexture = frames[index];
	}

	public void KillMe()
	{
		Destroy(gameObject);
	}
}
