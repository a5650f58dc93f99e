/*
 * When StartBigCtrl is set, this waits out delayTime and then multiplies its scale by BigSize
 * once. After lifeTime more seconds it stops: the scale is divided back, both timers are restored
 * from the copies taken in Start so the effect can be triggered again, and Bejeweled.BigPlaying is
 * cleared. If needForBeKill is set, stopping also destroys the object.
 */
using UnityEngine;

public class BigCtrl : MonoBehaviour
{
	public float lifeTime = 0.5f;
	public float BigSize = 1.3f;
	public float delayTime = 0.0f;
	public bool StartBigCtrl = false;
	public bool needForBeKill = false;

	private bool haveStartAnimation = false;
	private float lifeTimeLocal = 0.0f;
	private float delayTimeLocal = 0.0f;

	void  Start ()
	{
		lifeTimeLocal = lifeTime;
		delayTimeLocal = delayTime;
	}
	
	void  Update ()
	{
		if (StartBigCtrl) {
			if (delayTime > 0) {
				delayTime -= Time.deltaTime;
			} else {
				if (!haveStartAnimation) {
					transform.localScale *= BigSize;
					haveStartAnimation = true;
				}
	
				lifeTime -= Time.deltaTime;
				
				if (lifeTime <= 0) {
					StopAnimation ();
				}
			}
		}
	}

	// 停止动画的同时，销毁游戏对象
	void  StopAnimation ()
	{
		// Undoes the single multiply made when the animation began: with BigSize 1.3, a scale of 1
		// goes to 1.3 and back to 1.
		transform.localScale /= BigSize;
		lifeTime = lifeTimeLocal;
		delayTime = delayTimeLocal;
		StartBigCtrl = false;
		haveStartAnimation = false;
		Bejeweled.BigPlaying = false;

		if (needForBeKill) {
			needForBeKill = false;
			KillMe ();
		}

	}

	// 销毁游戏对象
	void  KillMe ()
	{
		Destroy (gameObject);
	}
}
