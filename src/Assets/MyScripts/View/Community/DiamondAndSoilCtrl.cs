/*
 * Drives one cell's child renderers (Diamond, Soil1 to Soil3, Rare and Hide) by picking textures
 * from TextureArray at offsets that depend on levelIndex. SetTexture chooses a diamond look for
 * num below 9 and a soil look otherwise. SetAll removes any child DiamondEffectCtrl, applies num
 * 0, runs ClearGreen the first time and hides Rare and Hide. ClearGreen puts Soil1 in a rotated
 * pose with swapped scale, and SetGreen turns it back. haveClearGreen records that ClearGreen has
 * run, so SetAll triggers it only once.
 */
using UnityEngine;

public class DiamondAndSoilCtrl : MonoBehaviour
{
	public Texture[] TextureArray;
	public int levelIndex = 0;
	
	private bool haveClearGreen = false;
	/// <summary>
	/// Pose used by ClearGreen: the x and y of the normal Soil1 scale are swapped and a 270-degree
	/// z rotation is added.
	/// </summary>
	private Vector3 scaleTemp = new Vector3(73.3f, 400, 0.1f);
	private Quaternion quaternionTemp = Quaternion.Euler(0.0f, -180.0f, 270.0f);

	private Vector3 scale = new Vector3(400.0f, 73.3f, 0.1f);
	private Quaternion quaternion = Quaternion.Euler(0.0f, -180.0f, 0.0f);

	void  Start ()
	{

	}

	void  Update ()
	{
	}
	
	// 设置钻石和土
	public void  SetAll (int type)
	{
		DiamondEffectCtrl DEC = GetComponentInChildren<DiamondEffectCtrl>();
		if (DEC) {
			DEC.KillMe ();
		}
		SetTexture (0);

		if(!haveClearGreen){
			ClearGreen();
		}

		SetRare (0);
		SetHide (0);
	}

	// 设置稀有
	public void  SetRare (int type)
	{
		if (type == 0) {
			transform.FindChild ("Rare").renderer.enabled = false;
		} else {
			// Rare textures start just past index 57, so type 1 uses TextureArray[58].
			transform.FindChild ("Rare").renderer.material.SetTexture ("_MainTex", TextureArray [57 + type]);
			transform.FindChild ("Rare").renderer.enabled = true;
		}
	}
	
	// 设置隐藏
	public void  SetHide (int type)
	{
		if (type == 0) {
			transform.FindChild ("Hide").renderer.enabled = false;
		} else {
			transform.FindChild ("Hide").renderer.enabled = true;
			transform.FindChild ("Hide").renderer.material.SetTexture ("_MainTex", TextureArray [50 + levelIndex]);
			transform.FindChild ("Diamond").renderer.material.SetTexture ("_MainTex", TextureArray [42 + type]);
		}
	}

	// 设置金币
	public void  SetCoin ()
	{
		transform.FindChild ("Diamond").renderer.material.SetTexture ("_MainTex", TextureArray [50]);
		transform.FindChild ("Soil1").renderer.enabled = false;
		transform.FindChild ("Soil2").renderer.enabled = false;
		transform.FindChild ("Soil3").renderer.enabled = false;
	}
	
	public void  SetColor (Color color)
	{
		transform.FindChild ("Diamond").renderer.material.color = color;
		transform.FindChild ("Hide").renderer.material.color = color;
	}

	// 设置绿土
	public void  SetGreen ()
	{
		// For levelIndex 2 this picks 6*2-6+1 = 7, one past the soil texture at 6 that ClearGreen
		// and InitSoil1 use.
		transform.FindChild ("Soil1").renderer.material.SetTexture ("_MainTex", TextureArray [6 * levelIndex - 6 + 1]);
		transform.FindChild ("Soil1").transform.localScale = scale;
		transform.FindChild ("Soil1").transform.rotation = quaternion;
	}
	
	void  ClearGreen ()
	{
		haveClearGreen = true;
		transform.FindChild ("Soil1").renderer.material.SetTexture ("_MainTex", TextureArray [6 * levelIndex - 6]);
		transform.FindChild ("Soil1").transform.localScale = scaleTemp;
		transform.FindChild ("Soil1").transform.rotation = quaternionTemp;
	}
	
	public void  InitSoil1 ()
	{
		transform.FindChild ("Soil1").renderer.material.SetTexture ("_MainTex", TextureArray [6 * levelIndex - 6]);
	}

	// 设置钻石和土
	public void  SetTexture (long num)
	{
		if (num < 9) {
			SetColor (Bejeweled.NormalColor);
			transform.FindChild ("Diamond").renderer.material.SetTexture ("_MainTex", TextureArray [42 + num]);
			transform.FindChild ("Soil1").renderer.enabled = false;
			transform.FindChild ("Soil2").renderer.enabled = false;
			transform.FindChild ("Soil3").renderer.enabled = false;
		} else {
			transform.FindChild ("Soil1").renderer.enabled = true;
			transform.FindChild ("Soil2").renderer.enabled = true;
			transform.FindChild ("Soil3").renderer.enabled = true;

			// Soil-cell texture; with levelIndex 1 and num 10 the index is 0+10+2-9 = 3.
			transform.FindChild ("Diamond").renderer.material.SetTexture ("_MainTex", TextureArray [6 * levelIndex - 6 + num + 2 - 9]);

			// Soil1 is reset to the base soil texture only after ClearGreen has run; before that
			// it keeps whatever texture it already has.
			if(haveClearGreen){
				transform.FindChild ("Soil1").renderer.material.SetTexture ("_MainTex", TextureArray [6 * levelIndex - 6]);
			}
			transform.FindChild ("Soil2").renderer.material.SetTexture ("_MainTex", TextureArray [6 * levelIndex - 6]);
			transform.FindChild ("Soil3").renderer.material.SetTexture ("_MainTex", TextureArray [6 * levelIndex - 6]);
		}
	}
}
