/*
 * Builds a fixed item list at Start by instantiating six prefabs from Item and stacking them
 * downward under this object. It also has helpers that read saved equip counts and switch every
 * button in AllButton on or off. Each entry is parented, moved onto this object's position, and
 * then shifted by the running ItemNum.
 */
using UnityEngine;

public class ListManege : MonoBehaviour {
    public GameObject[] Item;
    public GameObject[] AllButton;
	// Use this for initialization
	void Start () {
        //Display item
        int ItemNum = 0;

        //Life
        GameObject Life_instance = (GameObject)Instantiate(Item[0]);
        Life_instance.transform.parent = transform;
        Life_instance.transform.position = transform.position;
        // ItemNum steps the column 3.5 units per entry: Life sits at 0, Key at -3.5, and so on
        // down to the sixth entry at -17.5.
        Life_instance.transform.position += Vector3.up * -ItemNum * 3.5f;
        ItemNum++;

        //Key
        GameObject Key_instance = (GameObject)Instantiate(Item[1]);
        Key_instance.transform.parent = transform;
        Key_instance.transform.position = transform.position;
        Key_instance.transform.position += Vector3.up * -ItemNum * 3.5f;
        ItemNum++;

        //magic stone
        GameObject Magic_stone_instance = (GameObject)Instantiate(Item[2]);
        Magic_stone_instance.transform.parent = transform;
        Magic_stone_instance.transform.position = transform.position;
        Magic_stone_instance.transform.position += Vector3.up * -ItemNum * 3.5f;
        ItemNum++;

        //Mushroom
        GameObject Mushroom_instance = (GameObject)Instantiate(Item[3]);
        Mushroom_instance.transform.parent = transform;
        Mushroom_instance.transform.position = transform.position;
        Mushroom_instance.transform.position += Vector3.up * -ItemNum * 3.5f;
        ItemNum++;

        //Bottle
        GameObject Bottle_instance = (GameObject)Instantiate(Item[5]);
        // The fifth and sixth entries come from Item[5] and Item[6] while Item[4] is not
        // instantiated here, so the Inspector array must hold at least seven elements.
        Bottle_instance.transform.parent = transform;
        Bottle_instance.transform.position = transform.position;
        Bottle_instance.transform.position += Vector3.up * -ItemNum * 3.5f;
        ItemNum++;

        //Packaget
        GameObject Package_instance = (GameObject)Instantiate(Item[6]);
        Package_instance.transform.parent = transform;
        Package_instance.transform.position = transform.position;
        Package_instance.transform.position += Vector3.up * -ItemNum * 3.5f;
        ItemNum++;
    }

    /// <summary>
    /// Covers slots 0 through 3 and returns true at the first one with a positive saved count,
    /// printing that key and its value.
    /// </summary>
    bool isEquipUse()
    {
        for(int i = 0; i < 4; i++)
        {
            if (PlayerPrefs.GetInt("EquipUser"+i) > 0)
            {
                print("EquipUser"+i+"+"+PlayerPrefs.GetInt("EquipUser"+i));
                return true;
            }
        }
        return false;
    }
	// Update is called once per frame
	void Update () {
	    
	}

    void DisableButton()
    {
        // Each element needs a UIButton component. SetState(2) is applied here and in EnableButton
        // alike; only controlIsEnabled differs between the two.
        for(int i = 0; i < this.AllButton.Length; ++i)
        {
            AllButton[i].GetComponent<UIButton>().controlIsEnabled = false;
            AllButton[i].GetComponent<UIButton>().SetState(2);
        }

    }

    void EnableButton()
    {

           for (int i = 0; i < this.AllButton.Length; i++)
        {
            AllButton[i].GetComponent<UIButton>().controlIsEnabled = true;
            AllButton[i].GetComponent<UIButton>().SetState(2);
        }
    }
}
