using UnityEngine;

public class LineCtrl : MonoBehaviour {
    public Texture[] TextureArray;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetLine(int type)
    {
        // type is 1-based: type 1 uses TextureArray[0], and 0 or below is out of range.
        transform.renderer.material.SetTexture("_MainTex", TextureArray[type - 1]);
    }
}
