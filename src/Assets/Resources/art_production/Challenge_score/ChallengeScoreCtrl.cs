/*
 * Holds a texture array, and KillMe destroys its own game object.
 */
using UnityEngine;

public class ChallengeScoreCtrl : MonoBehaviour
{
	public Texture[] TextureArray;
	
	void  Start ()
	{
	}
	
	void  Update ()
	{
		
	}
	
	// 销毁游戏对象
	void  KillMe ()
	{
		Destroy (gameObject);
	}
}
