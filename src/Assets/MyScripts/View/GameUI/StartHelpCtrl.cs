/*
 * Sets up a start help panel with textures and an OK button chosen by language. StartOK sets
 * Bejeweled.StartHelpFlag and removes the panel.
 */
using UnityEngine;

public class StartHelpCtrl : MonoBehaviour
{
	public Texture[] TextureArray;
	public int startHelpType = 0;
	
	void  Start ()
	{
		int language = PlayerPrefs.GetInt ("Language");
		
		// Each help type owns a block of seven textures. For example, type 1 with language 1 uses
		// textures 8, 10 and 11.
		startHelpType *= 7;
		transform.FindChild ("StartLeft").renderer.material.mainTexture = TextureArray [language + startHelpType];
		transform.FindChild ("StartRight").renderer.material.mainTexture = TextureArray [language + 2 + startHelpType];
		transform.FindChild ("StartBlack").renderer.material.mainTexture = TextureArray [4 + startHelpType];
		if (language == 0) {
			transform.FindChild ("StartOK1").renderer.enabled = true;
		} else {
			transform.FindChild ("StartOK2").renderer.enabled = true;
		}
	}
	
	void  Update ()
	{

	}
	
	void  StartOK ()
	{
		Bejeweled.StartHelpFlag = true;
		KillMe ();
	}
	
	void  KillMe ()
	{
		Destroy (gameObject);
	}
}
