/*
 * Handles the three answers to a rating prompt: each sends the child ObjectMove five units up and
 * sets its AutoDestroy flag; RateNow also stores 2 under EvaluationShow and calls
 * AndroidPlugin.Rate, RateNo stores 3, and RateNext stores nothing.
 */
using UnityEngine;

public class Evaluation : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void RateNow()
	{
		ObjectMove ObjMove = GetComponentInChildren<ObjectMove>();

		Vector3 pos =ObjMove.transform.position;
		ObjMove.AddTarget(pos+Vector3.up*5);
		ObjMove.AutoDestroy =true;
		PlayerPrefs.SetInt("EvaluationShow",2);
		
		AndroidPlugin.Rate("com.velriza.treasurebeauty");
	}
	public void RateNo()
	{
		ObjectMove ObjMove = GetComponentInChildren<ObjectMove>();

		Vector3 pos =ObjMove.transform.position;
		ObjMove.AddTarget(pos+Vector3.up*5);
		ObjMove.AutoDestroy =true;
		
		PlayerPrefs.SetInt("EvaluationShow",3);
	}
	
	public void RateNext()
	{
		ObjectMove ObjMove = GetComponentInChildren<ObjectMove>();

		Vector3 pos =ObjMove.transform.position;
		ObjMove.AddTarget(pos+Vector3.up*5);
		ObjMove.AutoDestroy =true;
		
	}
}
