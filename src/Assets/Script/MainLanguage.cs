using UnityEngine;
public class MainLanguage : MonoBehaviour
{
    public GameObject[] myObject;
    public GameObject[] UnLoading;
    static bool Flag = false;
    // Use this for initialization
    void Start()
    {
        Instantiate(myObject[PlayerPrefs.GetInt("Language")]);
        if (Flag)
        {
            Instantiate(UnLoading[PlayerPrefs.GetInt("Language")]);
            GetComponent<UIManager>().enabled = false;
        }
        Flag = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

}
