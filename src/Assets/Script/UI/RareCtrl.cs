/*
 * Objects of type 1 destroy themselves after lifeTime, while others wait to become a coin.
 */
using UnityEngine;

public class RareCtrl : MonoBehaviour {


	private GameObject coinGameObject;
	public GameObject CoinPrefab;
	/// <summary>
	/// Read once, when the component is created.
	/// </summary>
	Vector3 EndPosition = Bejeweled.rareEndPosition;
	public float lifeTime=1.0f;	
	private bool haveChanged;
	public int type;
	
	void Start () {
		if( ButtonCtrl.SoundState )
			transform.GetComponent<AudioSource>().Play();
		else
			transform.GetComponent<AudioSource>().Stop();
	}
	
	// Update is called once per frame
	void Update () {
		if (type == 1)
		{
			lifeTime -= Time.deltaTime;
			if(lifeTime<=0)
				KillMe();
		}else
		{
			if (!haveChanged)
			{
				ChangeToCoin();
			}else
				Destroy(this.gameObject);
		}
	}
	void ChangeToCoin()
	{
		// Needs an exact match with the end position, so the object must be placed on that point.
		// Then the mesh is hidden, a coin is spawned there, and the object is destroyed on the
		// next frame.
		if (gameObject.transform.position == EndPosition)
		{
			gameObject.GetComponentInChildren<MeshRenderer>().renderer.enabled = false;
			coinGameObject = (GameObject)Instantiate(CoinPrefab, EndPosition, Quaternion.identity);
			haveChanged = true;
		}
	}
	void KillMe()
	{
		Destroy(gameObject);
	}
}
