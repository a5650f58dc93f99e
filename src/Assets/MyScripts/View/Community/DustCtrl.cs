/*
 * Shows a dust patch and its four edge pieces through child renderers, choosing textures by level,
 * or hides all five when there is no dust.
 */
using UnityEngine;

public class DustCtrl : MonoBehaviour
{
	public Texture[] TextureArray;
	public int levelIndex = 0;

	void  Start ()
	{

	}
	
	void  Update ()
	{

	}
	
	// 设置尘土
	public void  SetTexture (int num)
	{
		// Zero means no dust, so the pieces are hidden rather than textured.
		if (num == 0) {
			SetEnable (false);
		} else {
			// Textures come in blocks of four per level. Slot 4*(levelIndex-1) is the edge texture
			// and that slot plus num is the dust texture. For example, levelIndex 2 and num 3 give
			// edge 4 and dust 7. levelIndex must be at least 1 here.
			transform.FindChild ("Dust").renderer.material.SetTexture ("_MainTex", TextureArray [4 * (levelIndex - 1) + num]);
			transform.FindChild ("Edge1").renderer.material.SetTexture ("_MainTex", TextureArray [4 * (levelIndex - 1)]);
			transform.FindChild ("Edge2").renderer.material.SetTexture ("_MainTex", TextureArray [4 * (levelIndex - 1)]);
			transform.FindChild ("Edge3").renderer.material.SetTexture ("_MainTex", TextureArray [4 * (levelIndex - 1)]);
			transform.FindChild ("Edge4").renderer.material.SetTexture ("_MainTex", TextureArray [4 * (levelIndex - 1)]);
		}
	}

	// 设置是否可见
	public void  SetEnable (bool enabled)
	{
		transform.FindChild ("Dust").renderer.enabled = enabled;
		transform.FindChild ("Edge1").renderer.enabled = enabled;
		transform.FindChild ("Edge2").renderer.enabled = enabled;
		transform.FindChild ("Edge3").renderer.enabled = enabled;
		transform.FindChild ("Edge4").renderer.enabled = enabled;
	}
}
