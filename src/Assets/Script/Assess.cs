/*
 * Shows a grade image from the saved GameGrade value. For grades above 3 it uses the top image and
 * reveals extra copies on the Grades objects.
 */
using UnityEngine;

public class Assess : MonoBehaviour {

    public Texture[] AssessImage;
    public GameObject[] Grades;
	// Use this for initialization
	void Start () {
        int Grade = PlayerPrefs.GetInt("GameGrade");
        // Grades 0 to 3 map directly to an image. For example, grade 2 shows AssessImage[2] and
        // nothing else.
        if (Grade <= 3)
        {
            renderer.material.mainTexture = AssessImage[Grade];
            return;
        }
        renderer.material.mainTexture = AssessImage[3];
        Grades[0].renderer.material.mainTexture = AssessImage[3];
        // Grade 4 enables one extra copy and grade 5 enables two. A higher grade sets the textures
        // but enables none.
        switch(Grade)
        {
            case 4:
                Grades[0].renderer.enabled = true;
                break;
            case 5:
                Grades[0].renderer.enabled = true;
                Grades[1].renderer.enabled = true;
                Grades[1].renderer.material.mainTexture = AssessImage[3];
                break;
        }
        
    }
	// Update is called once per frame
	void Update () {
	
	}
}
