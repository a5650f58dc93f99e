using UnityEngine;

public class Language : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI()
	{
		GUI.Label(new Rect (0,0,100,100),StringTable.EquipExplain[1,0]);
	}
	
}
