/*
 * A help screen that shows one page from Element at a time, parented under itself. Start shows
 * Element[0]. Abount, SuperKill and Items each destroy the current page and create Element[0], [1]
 * or [2] in its place.
 */
using UnityEngine;

public class Help_Main : MonoBehaviour {
	public GameObject[] Loading;
	public GameObject[] Element;
	
	/// <summary>
	/// The page now on screen; each switch destroys it first, so pages do not pile up.
	/// </summary>
	private GameObject tmp;
	
	// Use this for initialization
	void Start () {
		// Opening help always resets the DebugAddTime preference to 0.
		PlayerPrefs.SetInt("DebugAddTime",0);
		tmp = ((GameObject)Instantiate(Element[0]));
		tmp.transform.position = transform.position;
		// The position is set before parenting, so the page sits exactly at this object's world
		// position.
		tmp.transform.parent = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Back()
	{
		
		GameObject t_loading = ((GameObject)Instantiate(this.Loading[PlayerPrefs.GetInt("Language")]));
		t_loading.GetComponentInChildren<Ganeral_Event>().SceneName = "GUI_1";
	}
	
	public void Abount()
	{
		Destroy(tmp);
		
		tmp = ((GameObject)Instantiate(Element[0]));
		
		tmp.transform.position = transform.position;
		
		tmp.transform.parent = transform;
	}
	
	public void SuperKill()
	{
		print("SuperKill");
		Destroy(tmp);
		tmp = ((GameObject)Instantiate(Element[1]));
		tmp.transform.position = transform.position;
		tmp.transform.parent = transform;
		
	}
	
	public void Items()
	{
		Destroy(tmp);
		tmp = ((GameObject)Instantiate(Element[2]));
		tmp.transform.position = transform.position;
		tmp.transform.parent = transform;
	}
	
}
