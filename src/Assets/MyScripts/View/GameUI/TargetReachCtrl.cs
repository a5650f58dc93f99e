/*
 * Plays an intro showing the target depth as three digits, localized labels and a word from
 * DiamondCore. When it ends, it re-enables the buttons, calls SetGameBegin and sets
 * Bejeweled.GameBeginFlag, as the boss start screen does. Start splits GetSuccessDepth into digits
 * and shows TextureArray[0] for each digit at half height. Each Update counts lifeTime down, and
 * StopAnimation uses the time left to land the digits left to right, each spinning at full height
 * before stopping on its real texture.
 */
using UnityEngine;

public class TargetReachCtrl : MonoBehaviour
{
	public float lifeTime = 3.0f;
	public int framesPerSecond = 10;
	public Texture[] frames;
	private float startTime = 2.5f;
	private float stopTime = 0.2f;

	private Vector3 numberNormalScale = new Vector3 (300, 430, 1);
	private Vector3 numberStopScale = new Vector3 (300, 215, 1);

	public Texture[] TextureArray;
	
	private int depthNumber1 = 0, depthNumber2 = 0, depthNumber3 = 0;
	private float DirectionalLightIntensity = 1.0f;

	private bool haveChangeDirectionalLight = false;
	private Light DirectionalLight;
	private DiamondCore Diamond_core;
	private int language = 0;

	void  Start ()
	{
		Diamond_core = Bejeweled.Diamond_core;
		GetDepth ();

		// startTime is one second below the starting lifeTime. With lifeTime 3, the digit windows
		// fall at 2.6 to 2.4, 2.4 to 2.2 and 2.2 to 2.0 seconds left, and the object dies at 0.
		startTime = lifeTime - 1;
		
		transform.FindChild ("TargetReach").FindChild ("target_reach_bg_b").renderer.material.mainTexture = TextureArray [10];
		transform.FindChild ("TargetReach").FindChild ("target_reach_bg_a").renderer.material.mainTexture = TextureArray [20];

		language = PlayerPrefs.GetInt ("Language");
		transform.FindChild ("TargetReach").FindChild ("target").renderer.material.mainTexture = TextureArray [11 + language];

		// Language 1 gets its own target label scale; other values keep the scale set in the
		// scene.
		if (language == 1) {
			transform.FindChild ("TargetReach").FindChild ("target").transform.localScale = new Vector3 (325f, 165f, 1);
		}

		transform.FindChild ("TargetReach").FindChild ("reach").renderer.material.mainTexture = TextureArray [13 + language];
		transform.FindChild ("TargetReach").FindChild ("M").renderer.material.mainTexture = TextureArray [15 + language];

		transform.FindChild ("StartBlackGroud").FindChild ("ReadyGo").renderer.material.mainTexture = TextureArray [17 + language];
		transform.FindChild ("StartBlackGroud").renderer.material.mainTexture = TextureArray [23];
		
		transform.FindChild ("StartText").FindChild ("BlackGroud").renderer.material.mainTexture = TextureArray [19];
		transform.FindChild ("StartText").FindChild ("Text").GetComponent<TextMesh>().text = Diamond_core.GetWord ();

		// Digits start on TextureArray[0] at half height, and StopAnimation leaves them that way
		// until lifeTime falls to startTime plus three stopTime steps.
		transform.FindChild ("TargetReach").FindChild ("Number1").transform.localScale = numberStopScale;
		transform.FindChild ("TargetReach").FindChild ("Number2").transform.localScale = numberStopScale;
		transform.FindChild ("TargetReach").FindChild ("Number3").transform.localScale = numberStopScale;
		transform.FindChild ("TargetReach").FindChild ("Number1").renderer.material.mainTexture = TextureArray [0];
		transform.FindChild ("TargetReach").FindChild ("Number2").renderer.material.mainTexture = TextureArray [0];
		transform.FindChild ("TargetReach").FindChild ("Number3").renderer.material.mainTexture = TextureArray [0];
	}
	
	void  Update ()
	{
		lifeTime -= Time.deltaTime;
		
		StopAnimation ();
		
		if (lifeTime <= 0) {
			KillMe ();
		}
	}

	/// <summary>
	/// Swaps ReadyGo to the second language-indexed set, 21 + language, instead of the 17 +
	/// language chosen in Start.
	/// </summary>
	void  SetStartBlackGroudPic ()
	{
		transform.FindChild ("StartBlackGroud").FindChild ("ReadyGo").renderer.material.mainTexture = TextureArray [21 + language];
	}
	
	void  setDirectionalLight (float intensity)
	{
		DirectionalLight = GameObject.Find ("Directional light").GetComponent<Light> ();
		DirectionalLight.intensity = intensity;
		haveChangeDirectionalLight = true;
	}

	void  StopAnimation ()
	{
		// One index is shared, so every spinning digit shows the same frame at once.
		int index = (int)(Time.time * framesPerSecond) % frames.Length;
		// Windows are tested against the remaining lifeTime, so they play in reverse order of the
		// branches: first the last branch (Number1 landed, two spinning), then the middle one,
		// then this one with all three landed. A shared boundary such as startTime + stopTime
		// matches the earlier test. Outside the windows nothing changes, so the digits keep their
		// last state.
		if (lifeTime >= startTime && lifeTime <= startTime + stopTime) {
			transform.FindChild ("TargetReach").FindChild ("Number1").transform.localScale = numberStopScale;
			transform.FindChild ("TargetReach").FindChild ("Number2").transform.localScale = numberStopScale;
			transform.FindChild ("TargetReach").FindChild ("Number3").transform.localScale = numberStopScale;
			transform.FindChild ("TargetReach").FindChild ("Number1").renderer.material.mainTexture = TextureArray [depthNumber1];
			transform.FindChild ("TargetReach").FindChild ("Number2").renderer.material.mainTexture = TextureArray [depthNumber2];
			transform.FindChild ("TargetReach").FindChild ("Number3").renderer.material.mainTexture = TextureArray [depthNumber3];
		} else if (lifeTime >= startTime + stopTime && lifeTime <= startTime + stopTime * 2) {
			transform.FindChild ("TargetReach").FindChild ("Number1").transform.localScale = numberStopScale;
			transform.FindChild ("TargetReach").FindChild ("Number2").transform.localScale = numberStopScale;
			transform.FindChild ("TargetReach").FindChild ("Number3").transform.localScale = numberNormalScale;
			transform.FindChild ("TargetReach").FindChild ("Number1").renderer.material.mainTexture = TextureArray [depthNumber1];
			transform.FindChild ("TargetReach").FindChild ("Number2").renderer.material.mainTexture = TextureArray [depthNumber2];
			transform.FindChild ("TargetReach").FindChild ("Number3").renderer.material.mainTexture = frames [index];
		} else if (lifeTime >= startTime + stopTime * 2 && lifeTime <= startTime + stopTime * 3) {
			transform.FindChild ("TargetReach").FindChild ("Number1").transform.localScale = numberStopScale;
			transform.FindChild ("TargetReach").FindChild ("Number2").transform.localScale = numberNormalScale;
			transform.FindChild ("TargetReach").FindChild ("Number3").transform.localScale = numberNormalScale;
			transform.FindChild ("TargetReach").FindChild ("Number1").renderer.material.mainTexture = TextureArray [depthNumber1];
			transform.FindChild ("TargetReach").FindChild ("Number2").renderer.material.mainTexture = frames [index];
			transform.FindChild ("TargetReach").FindChild ("Number3").renderer.material.mainTexture = frames [index];
		}
	}
	
	/// <summary>
	/// A depth of 345 gives 3, 4 and 5 for Number1 to Number3, while values of 1000 or more keep
	/// only their last three digits. Each digit is used directly as a TextureArray index.
	/// </summary>
	void  GetDepth ()
	{
		int depthSuccess = Diamond_core.GetSuccessDepth ();
		
		depthNumber3 = depthSuccess % 10;
		depthNumber2 = (depthSuccess / 10) % 10;
		depthNumber1 = (depthSuccess / 100) % 10;
	}
	
	/// <summary>
	/// Needs an object named BlackGroud in the scene, because the result of Find is used without a
	/// check.
	/// </summary>
	void  KillMe ()
	{
		GameObject.Find ("BlackGroud").BroadcastMessage ("EnableButton");

		// 开始页面消失的时候调用 修复无法监听滑动到锁住的时候, 如果游戏结束，需要一直震动的功能
		Diamond_core.SetGameBegin ();
		Bejeweled.GameBeginFlag = true;
		Destroy (gameObject);
	}
}
