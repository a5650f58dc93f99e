/*
 * Animates a flipbook sprite that repeatedly flies from the fixed point BoomVector3 toward
 * EndPosition, growing as it goes. When its lifetime runs out, it spawns BoomGamePrefab3 and
 * destroys itself. Update counts lifetime only after delayTime has run down.
 */
using UnityEngine;

public class BombCtrl2 : MonoBehaviour
{
	public Texture[] frames;
	public float lifeTime = 1.0f;
	public int framesPerSecond = 10;
	public float delayTime = 0;
	public int type = 0;

	public GameObject BoomGamePrefab3;

	private int num = 50;
	private Vector3 BoomVector3 = new Vector3 (-3, 1, 0);
	private int typeLocal = 0;

	private float firstTime = 0;

	public Vector3 EndPosition;

	private float x;
	private float y;

	void  Start ()
	{
		typeLocal = type;
		gameObject.GetComponentInChildren<Renderer> ().material.mainTexture = frames [0];
		firstTime = Time.time;
		transform.rotation = Quaternion.identity;
		transform.Rotate (new Vector3 (0, 0, -30));

		// This is the travel offset from BoomVector3, and Update moves the sprite part/num of it.
		x = EndPosition.x - BoomVector3.x;
		y = EndPosition.y - BoomVector3.y;
	}
	
	void  Update ()
	{
		if (delayTime > 0) {
			delayTime -= Time.deltaTime;
		} else {
			lifeTime -= Time.deltaTime;

			if (lifeTime <= 0) {
				KillMe ();
			}

			float time = Time.time - firstTime;

			// Time is measured from Start, so the delay period also advances frames and flight
			// progress.
			int index = (int)(time * framesPerSecond) % frames.Length;
			gameObject.GetComponentInChildren<Renderer> ().material.mainTexture = frames [index];

			// With num at 50, part cycles from 0 to 49 once per second. For example, time 0.3
			// gives part 15, placing the sprite 15/50 of the way along. Part 0 resets the sprite
			// to the bomber position at half scale.
			int part = (int)(time * num) % num;

			if (part == 0) {
				transform.position = ButtonCtrl.BomberPosition;
				transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
			} else {
				// Growth compounds per frame, so the final size depends on frame rate.
				transform.localScale *= 1.01f;
				transform.position = new Vector3 (BoomVector3.x + (part * x / num), BoomVector3.y + (part * y / num), 0);
			}
		}
	}
	
	void  KillMe ()
	{
		Instantiate (BoomGamePrefab3, transform.position, Quaternion.identity);
		Destroy (gameObject);
	}
}
