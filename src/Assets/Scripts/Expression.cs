/*
 * Animates a face by alternating between expression[SN] and expression[SN+1] on a timer kept in
 * DateTime file-time ticks of 100 ns. A nonzero ChangeWord pref shows both DialogPrefab renderers
 * and resets the pref to 0.
 */
using UnityEngine;
using System;

public class Expression : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
		if(PlayerPrefs.GetInt("ChangeWord",0) > 0){
			changeTime = DateTime.Now.ToFileTime();
			DialogPrefab[0].renderer.enabled = true;
			DialogPrefab[1].renderer.enabled = true;
			PlayerPrefs.SetInt("ChangeWord",0);
		}
		// 20000000 ticks is 2 seconds after the last ChangeWord signal, and the 3000000 below is
		// 0.3 seconds between blinks; SN+1 must be a valid index into expression.
		if(DateTime.Now.ToFileTime() - changeTime > 20000000){
			DialogPrefab[0].renderer.enabled = false;
			DialogPrefab[1].renderer.enabled = false;
		}
		
		if(DateTime.Now.ToFileTime() - t > 3000000)
		{
			if(State)
			{
				renderer.material.mainTexture = expression[SN+1];
			}
			else
			{
				renderer.material.mainTexture = expression[SN];
			}
			
			State = !State;
			
			t = DateTime.Now.ToFileTime();
		
		}

	}
	
	public void SetExpression(int Number)
	{
		// Asking for the current number again returns early, so the blink timer is not restarted.
		if (SN == Number)
			return ;
		
		t = DateTime.Now.ToFileTime();
			
		SN = Number;
		
		renderer.material.SetTexture("_MainTex",expression[Number]);
		
	}
	
	private int SN ;
	private bool State;
	
	public Texture[] expression;
	
	private long t;
	
	public GameObject[] DialogPrefab;
	private long changeTime;
}
