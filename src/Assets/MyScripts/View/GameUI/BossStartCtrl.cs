/*
 * Shows a start screen whose Start texture is chosen by the saved Language setting. KillMe
 * re-enables the buttons under BlackGroud, calls SetGameBegin on the shared DiamondCore, raises
 * Bejeweled.GameBeginFlag and destroys the object.
 */
using UnityEngine;

public class BossStartCtrl : MonoBehaviour
{
	public Texture[] TextureArray;

	private float DirectionalLightIntensity = 1.0f;
	private Light DirectionalLight;
	
	private DiamondCore Diamond_core;

	void  Start ()
	{
		Diamond_core = Bejeweled.Diamond_core;

		// GetInt returns 0 for a key that was never saved, which selects TextureArray[0].
		int language = PlayerPrefs.GetInt ("Language");

		transform.FindChild ("Start").renderer.material.mainTexture = TextureArray [language];
		transform.FindChild ("StartBlackGroud").renderer.material.mainTexture = TextureArray [2];
	}
	
	void  Update ()
	{

	}

	void  setDirectionalLight (float intensity)
	{
		DirectionalLight = GameObject.Find ("Directional light").GetComponent<Light> ();
		DirectionalLight.intensity = intensity;
	}
	
	public void  KillMe ()
	{
		GameObject.Find ("BlackGroud").BroadcastMessage ("EnableButton");

		// 开始页面消失的时候调用 修复无法监听滑动到锁住的时候, 如果游戏结束，需要一直震动的功能
		Diamond_core.SetGameBegin ();
		Bejeweled.GameBeginFlag = true;
		Destroy (gameObject);
	}
}
