/*
 * Plays its AudioSource only when ButtonCtrl.SoundState is set, and destroys the object after
 * lifeTime seconds, counted down in Update.
 */
using UnityEngine;

public class WaveCtrl : MonoBehaviour
{
	public float lifeTime = 1.0f;
	
	void  Start ()
	{
		if (ButtonCtrl.SoundState) {
			transform.GetComponent<AudioSource> ().Play ();
		} else {
			transform.GetComponent<AudioSource> ().Stop ();
		}
	}
	
	void  Update ()
	{
		lifeTime -= Time.deltaTime;
		if (lifeTime <= 0) {
			KillMe ();
		}
	}
	
	void  KillMe ()
	{
		Destroy (gameObject);
	}
}
