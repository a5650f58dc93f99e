/*
 * After TimeDelta seconds, spawns one prefab a single time, chosen from the saved StageBouns and
 * Language values.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

    public GameObject[] MyObject;
    public float TimeDelta = 1;
    /// <summary>
    /// Flag limits the spawn to one time, while TimeDelta keeps decreasing afterwards.
    /// </summary>
    bool Flag = true;

    // Use this for initialization
    void Start () {
    
    }
	
	// Update is called once per frame
	void Update () {
        TimeDelta -= Time.deltaTime;
        if (Flag && TimeDelta <= 0.0f)
        {
            Flag = false;
            // StageBouns 0 uses slots 0 and 1, and any other value uses 2 and 3. For example,
            // StageBouns 1 with Language 1 spawns MyObject[3].
            if (PlayerPrefs.GetInt("StageBouns") == 0)
            {
                // Language values other than 0 or 1 spawn nothing.
                switch (PlayerPrefs.GetInt("Language"))
                {
                    case 0:
                        Instantiate(MyObject[0]);
                        break;
                    case 1:
                        Instantiate(MyObject[1]);
                        break;
                }
               
            }
            else
            {
                switch (PlayerPrefs.GetInt("Language"))
                {
                    case 0:
                        Instantiate(MyObject[2]);
                        break;
                    case 1:
                        Instantiate(MyObject[3]);
                        break;
                }
            }
        }
    }
}
