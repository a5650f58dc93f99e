/*
 * Cycles a child renderer's texture through frames at framesPerSecond, indexing by the global
 * Time.time modulo frames.Length, and plays its AudioSource only when ButtonCtrl.SoundState is
 * set.
 */
using UnityEngine;

public class MouseCtrl : MonoBehaviour
{
	public Texture[] frames;
	public int  framesPerSecond = 10;
	
	void  Start ()
	{
		gameObject.GetComponentInChildren<Renderer> ().material.mainTexture = frames [0];
		if (ButtonCtrl.SoundState) {
			transform.GetComponent<AudioSource> ().Play ();
		} else {
			transform.GetComponent<AudioSource> ().Stop ();
		}
	}
	
	void  Update ()
	{
		int index = (int)(Time.time * framesPerSecond) % frames.Length;
		gameObject.GetComponentInChildren<Renderer> ().material.mainTexture = frames [index];
	}

	// 销毁游戏对象
	public void  KillMe ()
	{
		Destroy (gameObject);
	}
}
