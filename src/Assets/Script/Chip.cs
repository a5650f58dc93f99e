using UnityEngine;

public class Chip : MonoBehaviour {

    public Texture[] LevelChip;
	// Use this for initialization
	void Start () {
        //chips
        int Level = PlayerPrefs.GetInt("Level", 1);

        if (PlayerPrefs.GetInt("StageBouns") == 0)
        {
            Destroy(this.gameObject);          
        }
        else
        {
            renderer.enabled = true;
        }

        int chips = PlayerPrefs.GetInt("chip", 1);
        renderer.material.mainTexture = LevelChip[(Level -1)*8+chips-1];
    }
	// Update is called once per frame
	void Update () {
	
	}
}
