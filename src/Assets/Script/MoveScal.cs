/*
 * Runs a countdown on a reward panel. While more than 2 seconds remain, its text, background,
 * reward and ring children stay hidden. They appear when the countdown reaches 2. At 0 the panel's
 * ObjectMove is enabled and the panel shrinks until it is destroyed.
 */
using UnityEngine;

public class MoveScal : MonoBehaviour
{

    public float Factor = 0.01f;
    public float Scale = 1;
    public float TimeDelate = 1;
    bool Visible = true;
    // Use this for initialization
    void Start()
    {
        // Children are hidden only when starting above 2. Otherwise they keep the scene's setting.
        if (TimeDelate > 2)
        {
            transform.Find("Expain").renderer.enabled = false;
            transform.Find("Word_bg").renderer.enabled = false;
            Transform Reward_List = transform.Find("Reward_list");
            Reward_List.Find("Reward").renderer.enabled = false;
            Reward_List.Find("ring").renderer.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        TimeDelate -= Time.deltaTime;
        // Visible makes this reveal run once.
        if (TimeDelate <= 2 & Visible)
        {
            Visible = false;
            transform.Find("Expain").renderer.enabled = true;
            transform.Find("Word_bg").renderer.enabled = true;
            Transform Reward_List = transform.Find("Reward_list");
            Reward_List.Find("Reward").renderer.enabled = true;
            Reward_List.Find("ring").renderer.enabled = true;
        }
        if (TimeDelate <= 0)
        {
            GetComponent<ObjectMove>().enabled = true;
            Scale -= Factor;
            // With Factor 0.01, Scale drops below zero after about 101 frames.
            if (Scale < 0)
                Destroy(this.gameObject);
            // The shrink compounds: the current scale is multiplied by 0.99, then by 0.98, and so
            // on.
            transform.localScale *= Scale;
        }
    }
}
