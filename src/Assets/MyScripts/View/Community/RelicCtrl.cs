/*
 * Shows one relic texture sized by SetTexture. PlayAnimation doubles that size and starts a
 * 1.5-second loop that alternates between two textures belonging to the relic number. When the
 * loop ends, it sets Bejeweled.RelicAnimationFinish and destroys the object.
 */
using UnityEngine;

public class RelicCtrl : MonoBehaviour
{
	public Texture[] TextureArray;

	private float lifeTime = 1.5f;
	public int levelIndex = 0;
	public int framesPerSecond = 5;
	private bool playAnimation = false;
	private int relicWide;
	private int relicHeight;
	private int LevelNum;
	
	void  Start ()
	{

	}
	
	void  Update ()
	{
		
		if (playAnimation) {
			lifeTime -= Time.deltaTime;
			if (lifeTime <= 0) {
				KillMe ();
			}
			int index = (int)(Time.time * framesPerSecond) % 2;
			// Two frames per relic number: num 3 alternates between indices 4 and 5.
			transform.FindChild ("Relic").renderer.material.mainTexture = TextureArray [2 * (LevelNum - 1) + index];
		}
	}
	
	// 播放动画
	public void  PlayAnimation ()
	{
		playAnimation = true;
		transform.FindChild ("Relic").transform.localScale = new Vector3 (relicWide * 2, relicHeight * 2, 1);
	}

	// 设置遗物
	public void  SetTexture (int num, int wide, int height)
	{
		transform.FindChild ("Relic").renderer.material.SetTexture ("_MainTex", TextureArray [13 + num]);
		// Each size unit is 400 scale units, so a width of 2 gives 800.
		relicWide = 400 * wide;
		relicHeight = 400 * height;
		LevelNum = num;
		transform.FindChild ("Relic").transform.localScale = new Vector3 (relicWide, relicHeight, 1);
	}
	
	// 销毁游戏对象
	void  KillMe ()
	{
		Bejeweled.RelicAnimationFinish = true;
		Destroy (gameObject);
	}
}
