/*
 * Runs the game screen's control buttons, the pause dialog and background music. Tool buttons
 * spend a saved PlayerPrefs count and forward to the shared static Diamond_core, which
 * GetDiamond_core must fill first. Pausing dims the scene light, locks every button and opens a
 * dialog that calls Pause_Cancal back by name. Start, and any frame after another script sets
 * StateHaveChange, rereads the music settings.
 */
using UnityEngine;

public class ButtonCtrl : MonoBehaviour
{
	/// <summary>
	/// Set by other code to ask Update to reapply music settings on the next frame; it is then
	/// cleared.
	/// </summary>
	public static bool StateHaveChange = false;
	
	public static bool MusicState = true;
	public static bool SoundState = true;
	public static Vector3 BomberPosition=new Vector3(-10f,-9.1f,0f);
	public static int needCtrlButton=0;
	
	public GameObject[] DialogPausePrefab;
	public GameObject   BoomPrefab1;
	public GameObject[] AllButton;
	public GameObject[] MusicPrefab;
	
	private GameObject  MusicGameObject;
	private GameObject  Sound16GameObject;
	
	static DiamondCore  Diamond_core;
	
	Light DirectionalLight;
	bool    PauseState;
	/// <summary>
	/// Light level that EnableButton restores after a pause.
	/// </summary>
	float   DirectionalLightIntensity=1;
	void Start () 
	{
		SetMusicAndSound();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(StateHaveChange)
		{
			SetMusicAndSound();
			StateHaveChange=false;
		}
		// This is checked every frame, so Pause runs again on each frame this stays true.
		if(Bejeweled.Diamond_core.GetIsShowPause())
		{
			Pause();
		}
	}
	void DisableButton()
	{
		for(int i=0;i<AllButton.Length;i++)
		{
			AllButton[i].GetComponent<UIButton>().controlIsEnabled=false;
			AllButton[i].GetComponent<UIButton>().SetState(0);
		}
		setDirectionalLight(0.2f);
	}
	void EnableButton()
	{
		for(int i=0;i<AllButton.Length;i++)
		{
			AllButton[i].GetComponent<UIButton>().controlIsEnabled=true;
		}
		DirectionalLight.intensity=DirectionalLightIntensity;
		// Resets the game's firstTime to now when play resumes.
		Bejeweled.firstTime=Time.time;
	}
	/// <summary>
	/// Turning buttons off also sets each to state 0, as DisableButton does, but this leaves the
	/// light unchanged.
	/// </summary>
	void SetCtrlButton(bool enabled)
	{
		for(int i=0;i<AllButton.Length;i++)
		{
			AllButton[i].GetComponent<UIButton>().controlIsEnabled=enabled;
			if(!enabled)AllButton[i].GetComponent<UIButton>().SetState(0);
		}
	}
	void setDirectionalLight(float intensity)
	{
		// The light is looked up by name on each call; EnableButton uses the one cached here, so
		// it needs an earlier call.
		DirectionalLight= GameObject.Find("Directional light").GetComponent<Light>();
		DirectionalLight.intensity=intensity;
	}
	
	public static void GetDiamond_core()
	{
		Diamond_core=Bejeweled.Diamond_core;
	}
	public void Magical()
	{
		// A missing key reads as 0, so the stored count can drop below zero.
		PlayerPrefs.SetInt("MagicalJewel",PlayerPrefs.GetInt("MagicalJewel")-1);
		Diamond_core.MagicalTool();
	}
	public void JumpChangeSingleMove()
	{
		PlayerPrefs.SetInt("JumpExchange",PlayerPrefs.GetInt("JumpExchange")-1);
		Diamond_core.SetJumpChangeSingleMove();
		setDirectionalLight(0.4f);
	}
	public void Detonator()
	{
		PlayerPrefs.SetInt("Detonator",PlayerPrefs.GetInt("Detonator")-1);
		Diamond_core.DetonatorTool();
	}
	public void SetHint()
	{
		Diamond_core.ClickSetHint();
	}
	public void Bomber()
	{
		Diamond_core.SetClearDiamondSingleMove();
		setDirectionalLight(0.4f);
		Instantiate(BoomPrefab1,BomberPosition,Quaternion.identity);
	}
	public void Shuffle()
	{
		Diamond_core.ShuffleTool();
	}
	public void Pause()
	{
		setDirectionalLight(0.2f);
		DisableButton();
		// The prefab is picked by the saved Language index, so the array needs one entry for each
		// language value.
		GameObject PauseDialog=(GameObject)Instantiate(DialogPausePrefab[PlayerPrefs.GetInt("Language")]);
		PauseDialog.name="PauseDialog";
		Vector3 target=PauseDialog.transform.position;
		PauseDialog.GetComponent<ObjectMove>().AddTarget(new Vector3(target.x, -9f, target.z));
		// The dialog calls these methods by name on the GameObject set below.
		PauseDialog.GetComponent<PauseCtrol>().methodInvoke_Cancel="Pause_Cancal";
		PauseDialog.GetComponent<PauseCtrol>().methodInvoke_OK    ="Pause_OK";
		PauseDialog.GetComponent<PauseCtrol>().ScriptWithMethodToInvoke=gameObject;
		
		Bejeweled.pausegame=true;
		Diamond_core.SetGamePause(true);
	}
	public void Pause_Cancal()
	{
		Diamond_core.SetGamePause(false);
		Bejeweled.pausegame=false;
		EnableButton();
	}
	public void Pause_OK()
	{
		
	}
	//////////  Music & sound control     ////////////
	public static void LoadMusicAndSoundState()
	{
		// A stored 0, which a missing key also reads as, means on; any other value means off.
		if(PlayerPrefs.GetInt("GameMusic")==0)//默认
				MusicState= true;
			else	
				MusicState= false;
		if(PlayerPrefs.GetInt("GameSound")==0)
				SoundState= true;
			else	
				SoundState= false;
	}
	/// <summary>
	/// With music on, an existing player is restarted; otherwise prefab num is created once and
	/// kept.
	/// </summary>
	void SetMusic(int num)
	{
		if(MusicState)
		{
			if(MusicGameObject)
			{
				MusicGameObject.GetComponent<AudioSource>().Play();
			}
			else
			{
				MusicGameObject = (GameObject)Instantiate(MusicPrefab[num]);
			}
			
		}
		else
		{
			if(MusicGameObject)
			{
				MusicGameObject.GetComponent<AudioSource>().Stop();
			}
		}
	}
	public void SetMusicAndSound()
	{
		LoadMusicAndSoundState();
		// Challenge mode always uses track 0; otherwise chip 8 picks track 1, and any other chip,
		// including the default 1, uses track 0.
		if(PlayerPrefs.GetInt("ChallengeMode",0)==1)
		{
			SetMusic(0);
		}
		else if(PlayerPrefs.GetInt("chip",1)==8)
		{
			SetMusic(1);
		}
		else
		{
			SetMusic(0);
		}
	}
}
