/*
 * Plays a looping frame-by-frame texture animation on a child renderer until lifeTime runs out,
 * after an optional start delay, then destroys its object. The sound plays at Start, or on the
 * first frame after the delay ends, and ButtonCtrl.SoundState decides whether it plays or stops.
 * When the object dies it resets the directional light to 1.0 if setDirectionalLight changed it,
 * and clears the Bejeweled flag picked by type.
 */
using UnityEngine;

public class ExplodeCtrl : MonoBehaviour {

	public float lifeTime=1.0f;
	public float delayTime;
	public int type;
	public int framesPerSecond = 10;
	public Texture[] frames;
	int typeLocal;
	private bool haveChangeDirectionalLight;
	private Light DirectionalLight;
	private float DirectionalLightIntensity = 1.0f;
	private float firstTime;
	bool needDelayPlaySound;
	// Use this for initialization
	void Start () {
		// Copied once at Start, so KillMe clears the flag for the type set before Start.
		typeLocal = type;
		GetComponentInChildren<Renderer>().renderer.material.mainTexture = frames[0];
		// Animation time counts from Start, so any delay time is included in the frame index.
		firstTime =Time.time;
		if( delayTime <= 0 ){
			needDelayPlaySound = false;
		}else
			needDelayPlaySound = true;
		if( needDelayPlaySound==false ){
			PlaySound();
		}
	}
	
	// Update is called once per frame
	void Update () {		
		if( delayTime > 0 ){
			delayTime -= Time.deltaTime;
			return;
		}
		lifeTime -= Time.deltaTime;
		if(lifeTime<=0)
			KillMe();
		else{
			if( needDelayPlaySound ){
				PlaySound();
				needDelayPlaySound = false;
			}
			float TAllTime = Time.time - firstTime;
			// Frames loop: at 10 frames per second, 1.25 seconds after Start gives frame 12, which
			// is index 2 with 10 frames.
			var index = (int)(TAllTime * framesPerSecond) % frames.Length;	
			GetComponentInChildren<Renderer>().renderer.material.mainTexture = frames[index];
		}
	}

	void PlaySound()
	{
		if( ButtonCtrl.SoundState ){
			if( transform.GetComponent<AudioSource>()){
				transform.GetComponent<AudioSource>().Play();
			}
		}else{
			if( transform.GetComponent<AudioSource>()){
				transform.GetComponent<AudioSource>().Stop();
			}
		}
	}

	public void setDirectionalLight(float intensity)
	{
		DirectionalLight = GameObject.Find("Directional light").GetComponent<Light>();
		DirectionalLight.intensity = intensity;
		haveChangeDirectionalLight = true;
	}

	void KillMe()
	{
		if (haveChangeDirectionalLight)
		{
			// Resets to the fixed 1.0, not to whatever intensity the light had before.
			DirectionalLight.intensity = DirectionalLightIntensity;
			haveChangeDirectionalLight = false;
		}
		switch (typeLocal)
		{
		case 1: 
			Bejeweled.FirePlaying = false;
			break;
		case 2: 
			Bejeweled.ThunderPlaying = false;
			break;
		case 3: 
			Bejeweled.SuperEnergyPlaying = false;
			break;
		case 4: 
			Bejeweled.SuperStarPlaying = false;
			break;
		case 5: 
			Bejeweled.clearFlag = false;
			break;
		case 7:
			// Type 7 resets the light even when setDirectionalLight was never called.
			GameObject.Find("Directional light").GetComponent<Light>().intensity = DirectionalLightIntensity;
			Bejeweled.singleMovePlaying = false;
			break;
		default: 
			break;
		}
		
		Destroy(gameObject);
	}

}
