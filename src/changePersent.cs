/*
 * Swaps the sprite between spr1 and spr2 every newTimer seconds, unless the object is named
 * RainbowEmpty, which stays on the spr1 set in Start.
 */
using UnityEngine;

public class changePersent : MonoBehaviour
{
    public Sprite spr1, spr2;

    SpriteRenderer spriting;

    bool change;

    public float timer = 0.5f;
    public float newTimer = 0.5f;

    // Use this for initialization
    void Start ()
    {
        spriting = transform.GetComponent<SpriteRenderer>();

        spriting.sprite = spr1;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(transform.name != "RainbowEmpty")
        {
            timer -= Time.deltaTime;

            if(timer <= 0)
            {
                // The first swap shows spr1 again, so with the 0.5 defaults spr2 first appears
                // after 1 second.
                if (change == false)
                {
                    spriting.sprite = spr1;
                    change = true;
                    timer = newTimer;
                }
                else
                {
                    spriting.sprite = spr2;
                    change = false;
                    timer = newTimer;
                }
            }
        }
    }
}
