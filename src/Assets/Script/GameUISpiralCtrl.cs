using UnityEngine;

public class GameUISpiralCtrl : MonoBehaviour
{
    public Texture[] TextureArray;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetTexture(bool enabled)
    {
        int type = 0;
        if(!enabled)
        {
            type = 1;
        }
        transform.renderer.material.SetTexture("_MainTex", TextureArray[type]);
    }
}
