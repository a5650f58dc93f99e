/*
 * Shows a minutes-and-seconds time as three textured digit quads, picking each quad's texture from
 * Image by digit value.
 */
using UnityEngine;

public class DigitTimeControl : MonoBehaviour {
	
	public Texture[] Image;
	
	// Use this for initialization
	void Start () {
		// Start sets all three digits to Image[0], so the display reads 0:00.
		transform.FindChild("Minut0").renderer.material.SetTexture("_MainTex",Image[0]);
		transform.FindChild("Second1").renderer.material.SetTexture("_MainTex",Image[0]);
		transform.FindChild("Second2").renderer.material.SetTexture("_MainTex",Image[0]);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void SetDigit(int Minut,int Second)
	{
		// Only the units digit of Minut is shown: 12 minutes displays as 2.
		transform.FindChild("Minut0").renderer.material.SetTexture("_MainTex",Image[Minut % 10]);
		// For Second 45, 45 / 10 % 10 gives 4 for the tens digit, and 45 % 10 gives 5 for the
		// units.
		transform.FindChild("Second1").renderer.material.SetTexture("_MainTex",Image[Second / 10 % 10]);
		transform.FindChild("Second2").renderer.material.SetTexture("_MainTex",Image[Second % 10]);
	}
}
