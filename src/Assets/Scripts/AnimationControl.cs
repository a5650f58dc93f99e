/*
 * Moves the object through a queue of up to ten points, taking one fixed step per frame along each
 * axis. Once it is within Speed of the first point, it snaps to that point, removes it from the
 * queue and sends methodInvoke to ScriptWithMethodToInvoke if one is set. AddTarget fills the
 * queue unless isLock is true, and Update clears isLock once the queue is empty.
 */
using UnityEngine;
using System.Collections;
using System;


public class AnimationControl : MonoBehaviour {
	
	// Use this for initialization
	
	public bool isLock;
	
	protected System.Collections.ArrayList Target = new System.Collections.ArrayList();
	public float Speed = 1.0F;	
	public GameObject ScriptWithMethodToInvoke;
	public string methodInvoke;	
	
	void Start () {
		
	}
	void Update () 
	{
		if (Target.Count<1)
		{
			isLock = false;
			return;
		}
		
		Vector3 t_vct3 = (Vector3)Target[0];
		
		if (Vector3.Distance(t_vct3,transform.position)>= Speed)
		{
		  
		  float t_x = t_vct3.x - transform.position.x;
		  float t_y = t_vct3.y - transform.position.y;
		  float t_z = t_vct3.z - transform.position.z;
		  
		  // Each axis moves by the sign of its offset only, so the step is not normalized: an
		  // offset of (3,4,0) with Speed 1 moves the object by (1,1,0).
		  t_x = t_x> 0 ? 1 : t_x==0 ? 0 : -1;
		  t_y = t_y> 0 ? 1 : t_y==0 ? 0 : -1;
		  t_z = t_z> 0 ? 1 : t_z==0 ? 0 : -1;
		  
		  float t_p_x = transform.position.x;
		  float t_p_y = transform.position.y;
		  float t_p_z = transform.position.z;
		  
		  Vector3 t_v_current = new Vector3(t_p_x + Speed * t_x,t_p_y + 1 * Speed * t_y,t_p_z + Speed * t_z);
		  transform.position = t_v_current;
		}
		else
		{
			
			this.transform.position = t_vct3;
			Target.Remove(t_vct3);
			
			if(ScriptWithMethodToInvoke)
			{
				ScriptWithMethodToInvoke.SendMessage(methodInvoke);
			}
			
		}
	}
	
	public void AddTarget(Vector3 Target1)
	{
		if (isLock)
			return;
		if (Target.Count>0)
		{
			// A point less than 1 unit from the last queued point is ignored, and so is any new
			// point once ten are queued.
			Vector3 t_vct3 = (Vector3)Target[Target.Count-1] - Target1;
			if (Vector3.Distance(t_vct3,Vector3.zero) < 1 )
				return;
		}
		if (Target.Count<10)
			Target.Add(Target1);
	}
}
