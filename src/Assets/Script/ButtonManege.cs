using UnityEngine;

public class ButtonManege : MonoBehaviour {

    // Use this for initialization
    public int ShowBtn;
    void Start()
    {
        if (PlayerPrefs.GetInt("ChallengeMode") != ShowBtn)
        {
            transform.localScale = new Vector3(0, 0, 0);
           
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
