/*
 * Grabs the rendered screen once, when the object starts, and shows that image as the main texture
 * on two child objects, Screen_left and Screen_Right.
 */
using UnityEngine;
using System.Collections;

public class CaptureScreen : MonoBehaviour {
  /// <summary>
  /// Sized to the screen when Start runs, in RGB24 with no mipmaps, so any alpha is dropped.
  /// </summary>
  Texture2D Image;
	// Use this for initialization
	IEnumerator Start () {
	   Image = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
	   // ReadPixels has to wait until the frame has finished rendering; reading earlier would
	   // capture an incomplete image.
	   yield return new WaitForEndOfFrame();
	     Image.ReadPixels(new Rect(0, 0, Screen.width,Screen.height), 0, 0);
	     // Uploads the pixels read into the texture; without this the materials would show the
	     // blank texture.
	     Image.Apply();
	  
	  // FindChild returns null if the child is missing, which makes this line throw a
	  // NullReferenceException.
	  transform.FindChild("Screen_left").renderer.material.SetTexture("_MainTex",Image);
	  transform.FindChild("Screen_Right").renderer.material.SetTexture("_MainTex",Image);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
