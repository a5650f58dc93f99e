/*
 * Shows newly reached reward tiers and pays their coin bonuses. Start first calls TReward, which
 * compares each of seven saved "Rewards" counts against the thresholds in
 * RewardsSystem.Rewards_Array. For every reward whose reached tier is above its saved
 * "Rewards_Flag", it spawns an icon and an info dialog. CalculateTreaty then raises those flags,
 * adds coins and stores a completion percentage. Both methods read the same PlayerPrefs keys, so
 * the flags are the shared record of what has already been shown and paid.
 */
using UnityEngine;

public class Reward_Element : MonoBehaviour {
    public Texture[] T_ring;
    public Texture[] T_Reward;

    public GameObject M_Reward;
    public GameObject M_Reward_dialog;
    // Use this for initialization
    void Start()
    {
        // TReward must run before CalculateTreaty: once the flags are raised, the same tier fails
        // the Rewards_Flag check and nothing would be displayed.
        TReward();
        CalculateTreaty();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Each row i of Rewards_Array holds four thresholds read as ranges. A count in [t0,t1) is tier
    /// 1, [t1,t2) tier 2, [t2,t3) tier 3, and t3 or more tier 4; below t0 nothing is shown. A tier
    /// is displayed only when the saved flag is below that tier's number. The method always returns
    /// false.
    /// </summary>
    bool TReward()
    {
        int[,] Rewards_Array = RewardsSystem.Rewards_Array;
        int ArrayLength = 7;
        int CountReward = 0;
        // Requires a child named "Finger"; its renderer is switched on as soon as any reward is
        // listed.
        GameObject Rewards_Finger = transform.FindChild("Finger").gameObject;
        for (int i = 0; i < ArrayLength; i++)
        {
            int PlayerRewards = PlayerPrefs.GetInt("Rewards" + i, 0);
            int Rewards_Flag = PlayerPrefs.GetInt("Rewards_Flag" + i, 0);
            if (PlayerRewards >= Rewards_Array[i, 0] && PlayerRewards < Rewards_Array[i, 1])
            {
                if (Rewards_Flag < 1)
                {
                    GameObject Rewards_Instance = (GameObject)Instantiate(M_Reward);
                    Rewards_Instance.transform.position = transform.position;
                    Rewards_Instance.transform.parent = transform;
                    // CountReward counts only the rewards listed so far, so icons sit 2.5 units
                    // apart from this object's position: 0, then 2.5, then 5, and so on.
                    Rewards_Instance.transform.position += Vector3.right * CountReward * 2.5f;
                    CountReward++;
                    // Tiers 1 and 2 share T_ring[0], tier 3 uses T_ring[1] and tier 4 uses
                    // T_ring[2]. T_Reward is indexed by reward, so it needs seven entries.
                    Rewards_Instance.transform.FindChild("ring").renderer.material.mainTexture = T_ring[0];
                    Rewards_Instance.transform.FindChild("Reward").renderer.material.mainTexture = T_Reward[i];

                    Rewards_Finger.renderer.enabled = true;
                    GetComponent<Reward_Button>().enabled = true;
                  
                    GameObject Info_Instance = (GameObject)Instantiate(M_Reward_dialog);
                    Info_Instance.GetComponent<Reward_Dialog>().Glory = T_ring[0];
                    Info_Instance.GetComponent<Reward_Dialog>().Rewards = T_Reward[i];
                    // This is read after the increment, so the first dialog gets TimeDelate 2 and
                    // the second gets 4.
                    Info_Instance.GetComponent<MoveScal>().TimeDelate = CountReward * 2;
                    Info_Instance.transform.parent = transform;
                    // The dialog is placed at its icon's position, shifted -2 along z.
                    Info_Instance.transform.position = Rewards_Instance.transform.position + Vector3.forward * -2;
                    // The message is the tier's template from StringTable.Reward for the saved
                    // language, with the column equal to the tier minus one and "XXX" replaced by
                    // this reward's name.
                    Info_Instance.GetComponentInChildren<TextMesh>().text = StringTable.Reward[PlayerPrefs.GetInt("Language"), 0].Replace("XXX", StringTable.RewardName[PlayerPrefs.GetInt("Language"), i]);
                    
                }
            }
            else if (PlayerRewards >= Rewards_Array[i, 1] && PlayerRewards < Rewards_Array[i, 2])
            {
                if (Rewards_Flag < 2)
                {
                    GameObject Rewards_Instance = (GameObject)Instantiate(M_Reward);
                    Rewards_Instance.transform.position = transform.position;
                    Rewards_Instance.transform.parent = transform;
                    Rewards_Instance.transform.position += Vector3.right * CountReward * 2.5f;
                    CountReward++;
                    Rewards_Instance.transform.FindChild("ring").renderer.material.mainTexture = T_ring[0];
                    Rewards_Instance.transform.FindChild("Reward").renderer.material.mainTexture = T_Reward[i];

                    Rewards_Finger.renderer.enabled = true;
                    GetComponent<Reward_Button>().enabled = true;

                    GameObject Info_Instance = (GameObject)Instantiate(M_Reward_dialog);
                    Info_Instance.GetComponent<Reward_Dialog>().Glory = T_ring[0];
                    Info_Instance.GetComponent<Reward_Dialog>().Rewards = T_Reward[i];
                    Info_Instance.GetComponent<MoveScal>().TimeDelate = CountReward * 2;
                    Info_Instance.transform.parent = transform;
                    Info_Instance.transform.position = Rewards_Instance.transform.position + Vector3.forward * -2;
                    Info_Instance.GetComponentInChildren<TextMesh>().text = StringTable.Reward[PlayerPrefs.GetInt("Language"), 1].Replace("XXX", StringTable.RewardName[PlayerPrefs.GetInt("Language"), i]);
                }
            }
            else if (PlayerRewards >= Rewards_Array[i, 2] && PlayerRewards < Rewards_Array[i, 3])
            {
                if (Rewards_Flag < 3)
                {
                    GameObject Rewards_Instance = (GameObject)Instantiate(M_Reward);
                    Rewards_Instance.transform.position = transform.position;
                    Rewards_Instance.transform.parent = transform;
                    Rewards_Instance.transform.position += Vector3.right * CountReward * 2.5f;
                    CountReward++;
                    Rewards_Instance.transform.FindChild("ring").renderer.material.mainTexture = T_ring[1];
                    Rewards_Instance.transform.FindChild("Reward").renderer.material.mainTexture = T_Reward[i];

                    Rewards_Finger.renderer.enabled = true;
                    GetComponent<Reward_Button>().enabled = true;

                    GameObject Info_Instance = (GameObject)Instantiate(M_Reward_dialog);
                    Info_Instance.GetComponent<Reward_Dialog>().Glory = T_ring[1];
                    Info_Instance.GetComponent<Reward_Dialog>().Rewards = T_Reward[i];
                    Info_Instance.GetComponent<MoveScal>().TimeDelate = CountReward * 2;
                    Info_Instance.transform.parent = transform;
                    Info_Instance.transform.position = Rewards_Instance.transform.position + Vector3.forward * -2;
                    Info_Instance.GetComponentInChildren<TextMesh>().text = StringTable.Reward[PlayerPrefs.GetInt("Language"), 2].Replace("XXX", StringTable.RewardName[PlayerPrefs.GetInt("Language"), i]);

                }
            }
            else if (PlayerRewards >= Rewards_Array[i, 3] && Rewards_Flag < 4)
            {
                // For this tier the flag test sits in the else-if condition rather than nested
                // inside it, so a count at tier 4 with its flag already at 4 matches no branch and
                // adds nothing.
                GameObject Rewards_Instance = (GameObject)Instantiate(M_Reward);
                Rewards_Instance.transform.position = transform.position;
                Rewards_Instance.transform.parent = transform;
                Rewards_Instance.transform.position += Vector3.right * CountReward * 2.5f;
                CountReward++;
                Rewards_Instance.transform.FindChild("ring").renderer.material.mainTexture = T_ring[2];
                Rewards_Instance.transform.FindChild("Reward").renderer.material.mainTexture = T_Reward[i];

                Rewards_Finger.renderer.enabled = true;
                GetComponent<Reward_Button>().enabled = true;

                GameObject Info_Instance = (GameObject)Instantiate(M_Reward_dialog);
                Info_Instance.GetComponent<MoveScal>().TimeDelate = CountReward * 2;
                Info_Instance.GetComponent<Reward_Dialog>().Glory = T_ring[2];
                Info_Instance.GetComponent<Reward_Dialog>().Rewards = T_Reward[i];
                Info_Instance.transform.parent = transform;
                Info_Instance.transform.position = Rewards_Instance.transform.position + Vector3.forward * -2;
                Info_Instance.GetComponentInChildren<TextMesh>().text = StringTable.Reward[PlayerPrefs.GetInt("Language"), 3].Replace("XXX", StringTable.RewardName[PlayerPrefs.GetInt("Language"), i]);
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same tier tests as TReward. For each reward, a tier above the saved flag pays once
    /// (1000, 2000, 5000 or 10000 coins) and raises the flag to that tier. Every reward then adds
    /// its tier number to Percent, whether it was paid now or earlier.
    /// </summary>
    public void CalculateTreaty()
    {
        int Percent = 0;
        int Coin = PlayerPrefs.GetInt("Coin");


        int[,] Rewards_Array = RewardsSystem.Rewards_Array;
        int ArrayLength = 7;
        for (int i = 0; i < ArrayLength; i++)
        {
            int PlayerRewards = PlayerPrefs.GetInt("Rewards" + i, 0);
            int Rewards_Flag = PlayerPrefs.GetInt("Rewards_Flag" + i, 0);
            if (PlayerRewards >= Rewards_Array[i, 0] && PlayerRewards < Rewards_Array[i, 1])
            {
                if (Rewards_Flag < 1)
                {
                    PlayerPrefs.SetInt("Rewards_Flag" + i, 1);
                    // Only the tier reached is paid: a count that jumps from no flag straight to
                    // tier 3 adds 5000, not 1000+2000+5000.
                    Coin += 1000;
                }
                Percent += 1;
            }
            else if (PlayerRewards >= Rewards_Array[i, 1] && PlayerRewards < Rewards_Array[i, 2])
            {
                if (Rewards_Flag < 2)
                {
                    PlayerPrefs.SetInt("Rewards_Flag" + i, 2);
                    Coin += 2000;
                }
                Percent += 2;
            }
            else if (PlayerRewards >= Rewards_Array[i, 2] && PlayerRewards < Rewards_Array[i, 3])
            {
                if (Rewards_Flag < 3)
                {
                    PlayerPrefs.SetInt("Rewards_Flag" + i, 3);
                    Coin += 5000;
                }
                Percent += 3;
            }
            else if (PlayerRewards >= Rewards_Array[i, 3])
            {
                if (Rewards_Flag < 4)
                {
                    PlayerPrefs.SetInt("Rewards_Flag" + i, 4);
                    Coin += 10000;
                }
                Percent += 4;
            }

        }
        // Seven rewards times top tier 4 gives 28. A Percent of 14 stores (14/28)*100 = 50, and
        // the cast truncates, so 1/28 stores 3.
        PlayerPrefs.SetInt("Rewards_Finish_Percent", (int)((Percent/28f)*100));
        // Coins are written after the loop, so all payouts from this call land in a single SetInt.
        PlayerPrefs.SetInt("Coin", Coin);
    }
}
