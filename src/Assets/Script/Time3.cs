/*
 * Plays a countdown graphic on the Time3 child. Each AnimationFinish call advances one step,
 * resizing the object and swapping the image, and the third call starts frame playback. Update
 * then shows Image[4] through Image[9], one every Speed seconds. After that it sends
 * MethodToInvoke to ScriptWithMethodToInvoke and destroys itself.
 */
using UnityEngine;

public class Time3 : MonoBehaviour {

    int Index;
    int PlayIndex;
    bool isPlay;

    public GameObject ScriptWithMethodToInvoke;
    public string MethodToInvoke;
    float Delta = 0.3f;
    public float Speed;
    public Texture[] Image;
    private Renderer render;
	// Use this for initialization
	void Start () {
        // Starting Delta at Speed makes the first frame appear as soon as playback begins.
        Delta = Speed;
	}
	
	// Update is called once per frame
	void Update () {
        // PlayIndex values 0 to 5 pick Image[4] to Image[9], six frames.
        if (isPlay && PlayIndex < 6)
        {
            Delta += Time.deltaTime;
            if (Delta >= Speed)
            {
                Delta = 0;
                transform.Find("Time3").renderer.material.mainTexture = Image[4 + PlayIndex];
                PlayIndex++;
            }
        }
        else if (PlayIndex >= 5)
        {
            // This runs the frame after the sixth image is set, when PlayIndex is 6.
            if (ScriptWithMethodToInvoke && MethodToInvoke != null)
            {
                ScriptWithMethodToInvoke.SendMessage(MethodToInvoke);
            }
            Destroy(this.gameObject);
        } 
	}

    public void SetIndex(int Index)
    {
        transform.Find("Time3").renderer.material.mainTexture = Image[Index];
    }
    public void AnimationFinish()
    {
        Index++;
        // Index counts AnimationFinish calls. Calls after the third change nothing.
        switch (Index)
        {
            case 1:
                transform.localScale = new Vector3(88, 84, 1);
                SetIndex(3);
                break;
            case 2:
                transform.localScale = new Vector3(168, 152, 1);
                SetIndex(4);
                break;
            case 3:
                this.isPlay = true;
                transform.localScale = new Vector3(172, 182, 1);
                break;
        }
    }
}
