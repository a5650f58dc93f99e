/*
 * Moves a gem through a queue of up to ten points, as AnimationControl does, but with a per-frame
 * step of Speed × deltaTime × 50. Its Number bits are set in the shared Bejeweled.DiamondAction
 * mask while it travels and cleared when it reaches a point or the queue is cleared. When the
 * queue is empty, it undoes a jump change by restoring the light and the scale, destroys itself if
 * isRiseGameObject is set, and clears isLock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bejeweled_attribute : MonoBehaviour {
	public System.Collections.ArrayList Target = new System.Collections.ArrayList();
	public float Speed = 1.0F;	
	public bool isLock;
	public ulong Number;
	
	private float speedTemp;
	/// <summary>
	/// The light intensity to restore after a jump change; nothing here changes it from 1.
	/// </summary>
	private float DirectionalLightIntensity = 1.0f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void SetColor(Color color)
	{
		// Writes to sharedMaterial, so every renderer using that material changes color too.
		if (!this.enabled || !this.renderer || !this.renderer.sharedMaterial || !this.renderer.enabled)
		return;
	
	Material mat = this.renderer.sharedMaterial;
		if (mat.HasProperty("_Color"))
		{
			mat.SetColor("_Color", color);
		}	
	}
	
	public void ClearTarget()
	{
		Target.Clear();
		
		// Clears only this gem's bits in the shared mask, the same as reaching a point does.
		Bejeweled.DiamondAction &= ~Number;
	}
	public void AddTarget(Vector3 Target1)
	{
		if (isLock)
			return;
		if (Target.Count>0)
		{
			Vector3 t_vct3 = (Vector3)Target[Target.Count-1] - Target1;
			if (Vector3.Distance(t_vct3,Vector3.zero) < 1 )
				return;
		}
		if (Target.Count<10)
			Target.Add(Target1);
	}
	

	
	// Update is called once per frame
	void Update () {
		Move();
	}
	public bool isRiseGameObject;
	
	public bool isJumpChange;
	void Move()
	{
		if (Target.Count<1)
		{
			if (isJumpChange)
			{
				GameObject.Find("Directional light").GetComponent<Light>().intensity = DirectionalLightIntensity;
				// Runs once per jump change because isJumpChange is cleared right after, so the
				// scale is divided by 1.3 only once.
				transform.localScale /= 1.3f; 
				isJumpChange=false;
				Bejeweled.BigPlaying = false;
			}
			if (isRiseGameObject)
			{
				KillMe();
				
				
			}
			
			isLock = false;
			
			return;
		}
		
		// Scaling by deltaTime ties speed to time instead of frame rate: Speed 1 at 60 fps gives
		// about 0.83 units per axis per frame, or 50 units per second.
		speedTemp = Speed * Time.deltaTime * 50;
		Vector3 t_vct3 = (Vector3)Target[0];
		
		if (Vector3.Distance(t_vct3,transform.position)>=speedTemp)
		{
		  
		  float t_x = t_vct3.x - transform.position.x;
		  float t_y = t_vct3.y - transform.position.y;
		  float t_z = t_vct3.z - transform.position.z;
		  
		  t_x = t_x> 0 ? 1 : t_x==0 ? 0 : -1;
		  t_y = t_y> 0 ? 1 : t_y==0 ? 0 : -1;
		  t_z = t_z> 0 ? 1 : t_z==0 ? 0 : -1;
		  
		  float t_p_x = transform.position.x;
		  float t_p_y = transform.position.y;
		  float t_p_z = transform.position.z;
		  
		  Vector3 t_v_current = new Vector3(t_p_x + speedTemp * t_x,
		  t_p_y + speedTemp * t_y,t_p_z + speedTemp * t_z);
		  
		  transform.position = t_v_current;
		  Bejeweled.DiamondAction |= Number;
			
		}
		else
		{
			transform.position = t_vct3;
			Target.Remove(t_vct3);
			
			Bejeweled.DiamondAction &= ~Number;
		}
	}
	
	void KillMe()
	{
		isRiseGameObject =false;
		Destroy(gameObject);
	}
	
	
}
