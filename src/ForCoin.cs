using UnityEngine;

/// <summary>
/// Floats a coin sprite upward while fading it out.
/// </summary>
public class ForCoin : MonoBehaviour
{

    public float speedPos = 2;

	void Start ()
    {
	
	}

    void Update()
    {
        // The coin rises one world unit per second. Starting from full alpha, it is transparent
        // after about one second.
        transform.position = new Vector3(transform.position.x, transform.position.y + Time.deltaTime, transform.position.z);
        transform.GetComponent<SpriteRenderer>().color = new Color(transform.GetComponent<SpriteRenderer>().color.r, transform.GetComponent<SpriteRenderer>().color.g, transform.GetComponent<SpriteRenderer>().color.b, transform.GetComponent<SpriteRenderer>().color.a - Time.deltaTime);
    }
}
