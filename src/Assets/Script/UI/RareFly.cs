/*
 * Moves its object toward a queue of target points, one at a time in the order they were added.
 */
using UnityEngine;
using System.Collections;

public class RareFly : MonoBehaviour
{
	float Speed = 2;
	public ArrayList Target = new ArrayList();
	float speedTemp;

	// Use this for initialization
	void Start()
	{

	}

	//加入目标点
	public void AddTarget(Vector3 Target1)
	{
		if (Target.Count > 0)
		{
			// A point closer than 1 unit to the last queued point is dropped, and the queue holds
			// at most 10 points.
			Vector3 temp = (Vector3)Target[Target.Count - 1] - Target1;
			if (Vector3.Distance(temp, Vector3.zero) < 1)
			{
				return;
			}
		}
		if (Target.Count < 10)
		{
			Target.Add(Target1);
		}
	}

	// Update is called once per frame
	void Update()
	{
		speedTemp = Speed * Time.deltaTime * 30;
		if (Target.Count < 1)
		{
			return;
		}
		Vector3 TargetLocal1 = (Vector3)Target[0];
		if (Vector3.Distance(TargetLocal1, transform.position) >= speedTemp)
		{
			float x = TargetLocal1.x - transform.position.x;
			float y = TargetLocal1.y - transform.position.y;
			float z = TargetLocal1.z - transform.position.z;
			// Each axis moves by a full step in the sign's direction, so diagonal motion is not
			// normalized: at Speed 2 and a deltaTime of 0.02, x, y and z each move 1.2.
			x = x > 0 ? 1 : (x == 0 ? 0 : -1);
			y = y > 0 ? 1 : (y == 0 ? 0 : -1);
			z = z > 0 ? 1 : (z == 0 ? 0 : -1);
			float x1 = transform.position.x;
			float y1 = transform.position.y;
			float z1 = transform.position.z;
			Vector3 v3Temp = new Vector3(x1 + speedTemp * x, y1 + 1f * speedTemp * y, z1 + speedTemp * z);
			transform.position = v3Temp;
		}
		else
		{
			// When the target is closer than one step, the object snaps onto it. Remove then drops
			// the first equal entry, which is the head of the queue.
			transform.position = TargetLocal1;
			Target.Remove(TargetLocal1);
		}
	}
}
