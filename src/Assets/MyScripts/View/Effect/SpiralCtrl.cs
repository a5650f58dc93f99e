/*
 * Runs a timed effect for one side, chosen by leftOrRight. Start hides that side's Spiral sprite
 * under MenuSystem/GameUI and moves its Depth marker, plus Battery on the left, to fixed positions
 * after saving the old ones. Each frame this object and those markers slide down by the same step
 * while the camera is jolted at random. When lifeTime runs out, KillMe puts the camera, markers
 * and sprite back and destroys the object.
 */
using System;

using UnityEngine;

public class SpiralCtrl : MonoBehaviour
{
	public float lifeTime = 2.0f;
	public bool leftOrRight;	// true为左   false为右
	private Vector3 moveVector3 = new Vector3 (0, -0.045f, 0);

	private Vector3 cameraPosition;
	private Camera camera = Camera.mainCamera;

	private Transform transformGameUI;		// 开始页面特效对象

	private int num = 0;
	private Vector3 DepthLeftVector3;
	private Vector3 DepthRightVector3;
	private Vector3 BatteryVector3;

	void  Start ()
	{
		transformGameUI = GameObject.Find ("MenuSystem").transform.FindChild ("GameUI").transform;
	
		if (leftOrRight) {
			transformGameUI.FindChild ("SpiralLeft").renderer.enabled = false;
			DepthLeftVector3 = transformGameUI.FindChild ("DepthLeft").transform.position;
			transformGameUI.FindChild ("DepthLeft").transform.position = new Vector3 (-3.55f, -19.5f, -1);
			BatteryVector3 = transformGameUI.FindChild ("Battery").transform.position;
			transformGameUI.FindChild ("Battery").transform.position = new Vector3 (BatteryVector3.x, -2, -1);
		} else {
			transformGameUI.FindChild ("SpiralRight").renderer.enabled = false;
			DepthRightVector3 = transformGameUI.FindChild ("DepthRight").transform.position;
			transformGameUI.FindChild ("DepthRight").transform.position = new Vector3 (33.7f, -19.5f, -1);
		}

		// Saved so that KillMe can cancel all the random jolts added up during the effect.
		cameraPosition = camera.transform.position;
	}
	
	void  Update ()
	{
		// The step is per frame rather than per second, so the slide speed follows the frame rate.
		transform.Translate (moveVector3);
		if (leftOrRight) {
			transformGameUI.FindChild ("DepthLeft").transform.Translate (moveVector3);
			transformGameUI.FindChild ("Battery").transform.Translate (moveVector3);
		} else {
			transformGameUI.FindChild ("DepthRight").transform.Translate (moveVector3);
		}

		lifeTime -= Time.deltaTime;

		// Jolts on every fifth frame, starting with the first; integer Random.Range excludes its
		// upper bound, so each axis moves by -0.05 to 0.04.
		if((num++)%5 == 0) {
			camera.transform.Translate ((float)UnityEngine.Random.Range (-5, 5) / 100, (float)UnityEngine.Random.Range (-5, 5) / 100, 0);
		}

		if (lifeTime <= 0) {
			KillMe ();
		}
	}
	
	void  KillMe ()
	{
		camera.transform.position = cameraPosition;

		if (leftOrRight) {
			transformGameUI.FindChild ("DepthLeft").transform.position = DepthLeftVector3;
			transformGameUI.FindChild ("Battery").transform.position = BatteryVector3;
			transformGameUI.FindChild ("SpiralLeft").renderer.enabled = true;
		} else {
			transformGameUI.FindChild ("DepthRight").transform.position = DepthRightVector3;
			transformGameUI.FindChild ("SpiralRight").renderer.enabled = true;
		}
		Destroy (gameObject);
	}
}
