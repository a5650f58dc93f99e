/*
 * Drives an exit confirmation dialog. Start colors the font material of both text meshes, which
 * also changes any other text using that font. It fills the texts from StringTable.IsExitTip in
 * challenge mode, or from Title and Remider otherwise. Yes and No each send their configured
 * message first. Yes then destroys the dialog and spawns Loading, aimed at GUI_1 in challenge mode
 * or levelSelect otherwise. No moves the dialog to (11,18,-2) with AutoDestroy set.
 */
using UnityEngine;

public class IsExit_Main : MonoBehaviour {
	public GameObject TitleObject;
	public GameObject RemiderObject;
	public GameObject Loading;
	public GameObject ScriptWithMethodToInvoke;
	public string methodInvoke_OK;
	public string methodInvoke_Cancel;
	public string Title;
	public string Remider;
	public Color color;
	// Use this for initialization
	void Start () {
		// The Language pref selects the row of StringTable.IsExitTip, and it is 0 when no value is
		// stored.
		int t_Language = PlayerPrefs.GetInt("Language");
		TitleObject.GetComponent<TextMesh>().font.material.color = color;
		RemiderObject.GetComponent<TextMesh>().font.material.color = color;
		if(PlayerPrefs.GetInt("ChallengeMode") == 1)
		{
			TitleObject.GetComponent<TextMesh>().text = StringTable.IsExitTip[t_Language,0];
			RemiderObject.GetComponent<TextMesh>().text = StringTable.IsExitTip[t_Language,1];
		}
		else
		{
			TitleObject.GetComponent<TextMesh>().text = Title;
			RemiderObject.GetComponent<TextMesh>().text = Remider;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Yes()
	{
		if(ScriptWithMethodToInvoke && methodInvoke_OK != null)
		{
			ScriptWithMethodToInvoke.SendMessage(methodInvoke_OK);
		}
		// Destroy takes effect at the end of the frame, so the loading object is still spawned and
		// set up below.
		Destroy(gameObject);
		GameObject t_loading = ((GameObject)(Instantiate(this.Loading)));
		
		if(PlayerPrefs.GetInt("ChallengeMode")==1)
			t_loading.GetComponentInChildren<AnimationEvent>().SceneName = "GUI_1";
		else
			t_loading.GetComponentInChildren<AnimationEvent>().SceneName = "levelSelect";	
	}
	public void No()
	{
		if(ScriptWithMethodToInvoke && methodInvoke_Cancel != null)
		{
			ScriptWithMethodToInvoke.SendMessage(methodInvoke_Cancel);
		}
		GetComponent<ObjectMove>().AddTarget(new Vector3(11,18,-2));
		GetComponent<ObjectMove>().AutoDestroy = true;
	}
}
