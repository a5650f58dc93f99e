/*
 * Spawns a prefab for each of five equip slots whose saved "EquipUser" count is positive, and
 * lines them up rightward under this object without gaps for empty slots.
 */
using UnityEngine;

public class ItemList : MonoBehaviour {
    public GameObject[] Equip;
    int[] useToolNum = new int[] { 1, 1, 2, 3, 4 };
    // Use this for initialization
	void Start () {
        //Display equipItem
        int k = 0;
        for (int i = 0; i < 5; i++)
        {
            if (PlayerPrefs.GetInt("EquipUser" + i, 0) > 0)
            {
                GameObject Equip_instance = (GameObject)Instantiate(Equip[i]);
                Equip_instance.transform.position = transform.position;
                Equip_instance.transform.parent = transform;
                // k counts only spawned items, so if slots 1 and 3 are equipped they land at
                // offsets 0 and 2.
                Equip_instance.transform.position += Vector3.right * k * 2;
                k++;

            }
            
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
