using UnityEngine;

public class Reward_Dialog : MonoBehaviour {
    public GameObject[] myObject;

    private int REWARDSNUM = 7;
    public int[,] Rewards_Array = RewardsSystem.Rewards_Array;
    public Texture Glory;
    public Texture Rewards;
    // Use this for initialization
    void Start()
    {
        myObject[0].renderer.material.mainTexture = Glory;
        myObject[1].renderer.material.mainTexture = Rewards;
    }
    

    // Update is called once per frame
    void Update()
    {

    }
}
