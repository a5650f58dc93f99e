/*
 * Plays the frames once, forward when Step is positive or backward from the last frame otherwise,
 * moving index by Step about every 0.1 seconds. Start plays the AudioSource only when GameSound is
 * 0. When index leaves 0..frames.Length-1, the script removes only this component and sends
 * MethodToInvoke with Step as its argument.
 */
using UnityEngine;

public class LoadAnimation : MonoBehaviour {
	public GameObject ScriptWithMethodToInvoke;
	public string MethodToInvoke;
	public Texture[] frames;
	private int index;
	/// <summary>
	/// Because Delta starts above the 0.1 threshold, the first Update advances a frame at once.
	/// </summary>
	public float Delta = 0.3f;
	public int Step = 1;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("GameSound") == 0)
			GetComponent<AudioSource>().Play();
		else
			GetComponent<AudioSource>().Stop();
		if(Step<0)
		{
			index = frames.Length-1;
		}
		else
		{
			index = 0;
		}
		renderer.material.mainTexture = frames[index];
	}
	
	// Update is called once per frame
	void Update () {
		Delta+= Time.deltaTime;
		if (Delta > 0.1f)
		{
			Delta = 0;
			
			index+=Step;
			// A Step above 1 skips frames. With Step 0 the backward branch runs, but index never
			// changes and the end is never reached.
			if(Step>0)
			{
				if(index<frames.Length)
				{
					renderer.material.mainTexture = frames[index];
				}
				else
				{
					Destroy(this);
					if(ScriptWithMethodToInvoke && MethodToInvoke != null)
					{
						ScriptWithMethodToInvoke.SendMessage(MethodToInvoke,Step);
					}
				}
			}
			else
			{
				if(index>=0)
				{
					renderer.material.mainTexture = frames[index];
				}
				else
				{
					Destroy(this);
					if(ScriptWithMethodToInvoke && MethodToInvoke != null)
					{
						ScriptWithMethodToInvoke.SendMessage(MethodToInvoke,Step);
					}
				}
			}
			
		}
	}
}
